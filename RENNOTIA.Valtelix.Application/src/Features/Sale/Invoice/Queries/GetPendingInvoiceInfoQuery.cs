/*
 * Builds the taxpayer summary for invoices in the Pending send state, restricted to the serials
 * the caller passes. The handler gets a unit of work from the context on each call and asks its
 * invoice repository for a TaxPayersInvoicesSummaryDto. It passes Pending, then null for the date
 * and control-flag slots that the sent and unsent handlers fill, then the serials. The result is
 * returned in a BaseCommandResponse with only Data set. No fiscal year or login information is
 * read, so the serials alone decide what is summarised.
 */
using MediatR;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries
{
    public class GetPendingInvoiceInfoQuery : IRequest<BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
    {
        public IEnumerable<long> Serials { get; set; }
    }
    internal sealed class GetPendingInvoiceInfoQueryHandler : IRequestHandler<GetPendingInvoiceInfoQuery, BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetPendingInvoiceInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<TaxPayersInvoicesSummaryDto>> Handle(GetPendingInvoiceInfoQuery request, CancellationToken cancellationToken)
        {
            // The serials are passed through unchanged, so a null or empty list is left for the
            // repository to handle.
            TaxPayersInvoicesSummaryDto Data = await _unitOfWorkContext.GetUnitOfWork().InvoiceRepository.GetTaxPayersUnRegisteredInfoAsync(
                                                InvoiceSendState.Pending,
                                                null,
                                                null,
                                                request.Serials);
            // No success or error fields are set; callers read only Data.
            return new BaseCommandResponse<TaxPayersInvoicesSummaryDto>
            {
                Data = Data
            };
        }
    }
}
