/*
 * Send request carrying the serials to send, a pending flag, an optional cutoff date and a count.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class SendInvoiceCommand : IRequest<BaseCommandResponse<List<SendInvoiceResultDto>>>
{
    public IEnumerable<long> Serials { get; set; }
    public bool IsPending { get; set; }
    public DateTime? ToDate { get; set; }
    public int Count { get; set; }
}
