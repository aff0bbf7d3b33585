/*
 * Returns one settlement summary that BaseFactorRepository builds from the query's filters,
 * wrapped in a BaseCommandResponse with no message set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    internal sealed class GetShopInvoiceSettlementSummaryQueryHandler : IRequestHandler<GetShopInvoiceSettlementSummaryQuery,
        BaseCommandResponse<ShopInvoiceSettlementSummaryDto>>
    {
        #region Injection
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetShopInvoiceSettlementSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        #endregion

        public async Task<BaseCommandResponse<ShopInvoiceSettlementSummaryDto>> Handle
            (GetShopInvoiceSettlementSummaryQuery request, CancellationToken cancellationToken)
        {
            // Only SaleSystem gets a default, ShopSystemType.None. The issuer code, date range and
            // accounting-document flag go to the repository as given, nulls included, in this
            // argument order.
            ShopInvoiceSettlementSummaryDto data = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository
                .GetShopInvoiceSettlementSummaryAsync(request.SaleSystem ?? ShopSystemType.None,
                request.IssuerUserCode, request.FromDate, request.ToDate, request.HasAccDocument);
            return new BaseCommandResponse<ShopInvoiceSettlementSummaryDto>
            {
                Data = data
            };
        }
    }
}
