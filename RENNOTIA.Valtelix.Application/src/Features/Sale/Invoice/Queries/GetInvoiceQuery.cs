/*
 * MediatR request that picks one invoice by serial and short fiscal year and is answered by an
 * InvoiceDto wrapped in the command response type.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries
{
    public class GetInvoiceQuery : IRequest<BaseCommandResponse<InvoiceDto>>
    {
        public long Serial { get; set; }
        public short FiscalYear { get; set; }

    }

}
