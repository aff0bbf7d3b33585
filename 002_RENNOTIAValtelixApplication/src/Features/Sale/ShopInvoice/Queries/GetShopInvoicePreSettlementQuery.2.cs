using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    /// <summary>
    /// Returns the summed settlement amount for one pre-invoice.
    /// </summary>
    public class GetShopInvoicePreSettlementQuery : IRequest<BaseCommandResponse<decimal>>
    {
        public Int64 PreInvoiceSerial { get; set; }
        public Int16 PreInvoiceFiscalYear { get; set; }

    }

    internal sealed class GetShopInvoicePreSettlementQueryHander : IRequestHandler<GetShopInvoicePreSettlementQuery, BaseCommandResponse<decimal>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetShopInvoicePreSettlementQueryHander(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<decimal>> Handle(GetShopInvoicePreSettlementQuery request, CancellationToken cancellationToken)
        {
            // The total comes straight from the repository; no rounding or sign handling is
            // applied here.
            var data = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetSumSettlementAmountAsync(request.PreInvoiceSerial, request.PreInvoiceFiscalYear);
            return new BaseCommandResponse<decimal>
            {
                Data = data
            };
        }
    }
}
