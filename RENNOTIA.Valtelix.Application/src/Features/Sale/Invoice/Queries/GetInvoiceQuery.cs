using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

using RENNOTIA.Valtelix.Application.Responses;
using float64 = System.Double;
using short16 = System.Int16;
using uint64 = System.UInt64;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries
{
    public class GetInvoiceQuery : IRequest<BaseCommandResponse<InvoiceDto>>
    {
        public long Serial { get; set; }
        public short16 FiscalYear { get; set; }

    }

}
