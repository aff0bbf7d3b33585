/*
 * Request to refund paid cheques. It carries the cheque codes, the date and summary for each
 * created document, and an optional subsidiary account with its detail, cost-center and project
 * codes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public class RefundPaidChequeCommand : IRequest<BaseCommandResponse<string>>
{
    public string? Summary { get; set; }
    public DateTime Date { get; set; }

    public IEnumerable<long> ChequeCodes { get; set; } = null!;

    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
}
