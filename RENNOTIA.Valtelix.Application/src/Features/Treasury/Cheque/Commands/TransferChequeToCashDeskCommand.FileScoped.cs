/*
 * Request to move received cheques into one cash desk. It carries the cheque codes, the target
 * CashDeskCode, and the date and summary for each document.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public class TransferChequeToCashDeskCommand : IRequest<BaseCommandResponse<string>>
{
    public string? Summary { get; set; }
    public DateTime Date { get; set; }

    public IEnumerable<long> ChequeCodes { get; set; } = null!;
    public long CashDeskCode { get; set; }
}
