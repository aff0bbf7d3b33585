/*
 * Request for sending sale invoices to the taxpayers system, chosen by serials, pending state, end
 * date and count, and answered with send results.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class SendInvoiceCommand : IRequest<BaseCommandResponse<List<SendInvoiceResultDto>>>
{
    public IEnumerable<long>? Serials { get; set; }
    public bool IsPending { get; set; }
    public DateTime? ToDate { get; set; }
    public int Count { get; set; }
}
