/*
 * Lists shop invoice headers. The query carries optional filters plus the Filter, Sort and PageNo
 * it inherits from FilterModel. The handler passes all of them to
 * BaseFactorRepository.GetAllShopInvoiceAsync through the current unit of work and wraps the
 * returned result set in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    public class GetAllShopInvoiceQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ShopInvoiceHeaderDto>>>
    {
        public bool? HasAccDocument { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? IssuerUserCode { get; set; }
        public ShopSystemType? SaleSystem { get; set; }
    }

    internal sealed class GetAllShopInvoiceQueryHandler : IRequestHandler<GetAllShopInvoiceQuery, BaseCommandResponse<ResultSet<ShopInvoiceHeaderDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetAllShopInvoiceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ShopInvoiceHeaderDto>>> Handle(GetAllShopInvoiceQuery request, CancellationToken cancellationToken)
        {
            // The arguments are positional, so their order must match the repository method's
            // parameters. FromDate and ToDate are both DateTime?, so swapping them would still
            // compile and would silently change the date range.
            var result = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository
                .GetAllShopInvoiceAsync(
                    request.SaleSystem.GetValueOrDefault(ShopSystemType.None),
                    request.IssuerUserCode,
                    request.FromDate,
                    request.ToDate,
                    request.HasAccDocument,
                    request.Filter,
                    request.Sort,
                    request.PageNo);

            return new BaseCommandResponse<ResultSet<ShopInvoiceHeaderDto>>
            {
                Data = result
            };
        }
    }
}
