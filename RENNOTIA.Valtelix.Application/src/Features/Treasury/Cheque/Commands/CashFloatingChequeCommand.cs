/*
 * Request for FloatChequeCashingCommandHandler: each listed cheque code gets its own treasury
 * document sharing Summary and Date.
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
