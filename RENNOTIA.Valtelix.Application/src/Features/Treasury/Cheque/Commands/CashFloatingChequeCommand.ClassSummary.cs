/*
 * Request carrying a summary, a date and the cheque codes of floating cheques to cash in one call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public class CashFloatingChequeCommand : IRequest<BaseCommandResponse<string>>
{
    public string Summary { get; set; }
    public DateTime Date { get; set; }
    public IEnumerable<long> ChequeCodes { get; set; }
}
