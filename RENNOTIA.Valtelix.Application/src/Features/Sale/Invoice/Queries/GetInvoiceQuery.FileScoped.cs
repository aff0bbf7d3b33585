/*
 * Request for a single invoice, identified by its serial and fiscal year, answered with an
 * InvoiceDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
#region Request
public class GetInvoiceQuery : IRequest<BaseCommandResponse<InvoiceDto>>
{
    public long Serial { get; set; }

    public short FiscalYear { get; set; }
}
#endregion
