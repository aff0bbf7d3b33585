/*
 * Request carrying an optional summary, a document date and the codes of the cheques it covers,
 * answered with a string response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
public class CashFloatingChequeCommand : IRequest<BaseCommandResponse<string>>
{
    public string? Summary { get; set; }

    public DateTime Date { set; get; }

    public IEnumerable<long> ChequeCodes { set; get; } = null!;
}
