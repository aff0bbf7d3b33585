/*
 * Answers GetShopInvoicePreSettlementQuery with the amount already settled against a pre-invoice,
 * read as a single sum from the factor repository.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{

    internal sealed class GetShopInvoicePreSettlementQueryHandler : IRequestHandler<GetShopInvoicePreSettlementQuery, BaseCommandResponse<decimal>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetShopInvoicePreSettlementQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// Data is the decimal total of settlements already recorded against the pre-invoice.
        /// </summary>
        public async Task<BaseCommandResponse<decimal>> Handle(GetShopInvoicePreSettlementQuery request, CancellationToken cancellationToken)
        {
            // The serial and the fiscal year together identify the pre-invoice. The sum is
            // computed by the repository, and this handler passes the decimal on unchanged.
            var result = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository
                .GetSumSettlementAmountAsync(request.PreInvoiceSerial, request.PreInvoiceFiscalYear);

            // No failure is produced here, so the response always carries the decimal.
            return new BaseCommandResponse<decimal>
            {
                Data = result
            };
        }
    }
}
