/*
 * Inquiry request: optional cutoff date and a flag choosing the Xls invoice query.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class InquiryInvoiceCommand : IRequest<BaseCommandResponse<List<InquiryResultDto>>>
{
    public DateTime? ToDate { get; set; }
    public bool IsFromXls { get; set; }
}
