/*
 * Loads the settlements of one shop invoice by serial and fiscal year from BaseFactorRepository,
 * then adds a local form of each tracking date before returning them in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    internal sealed class GetShopInvoiceSettlementQueryHandler : IRequestHandler<GetShopInvoiceSettlementQuery
        , BaseCommandResponse<IEnumerable<ShopInvoiceSettlementDto>>>
    {
        #region Injection
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetShopInvoiceSettlementQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        #endregion
        public async Task<BaseCommandResponse<IEnumerable<ShopInvoiceSettlementDto>>>
            Handle(GetShopInvoiceSettlementQuery request, CancellationToken cancellationToken)
        {
            IEnumerable<ShopInvoiceSettlementDto> data = await
                _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository
                .GetShopInvoiceSettlementAsync(request.Serial, request.FiscalYear);
            // Fills TrackingDateLocal in place on each item from TrackingDate through
            // GetSystemDate. Items without a TrackingDate get null.
            foreach (ShopInvoiceSettlementDto item in data)
            {
                item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
            }
            return new BaseCommandResponse<IEnumerable<ShopInvoiceSettlementDto>>
            {
                Data = data
            };
        }
    }
}
