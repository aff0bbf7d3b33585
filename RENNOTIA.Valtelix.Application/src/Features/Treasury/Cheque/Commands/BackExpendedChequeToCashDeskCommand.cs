/*
 * Request data naming a cash desk, a date, the cheque codes to move and an optional summary.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public class  BackExpendedChequeToCashDeskCommand : IRequest<BaseCommandResponse<string>>
{
    public long CashDeskCode { get; set; }
    public DateTime Date { get; set; }
    public IEnumerable<long> ChequeCodes { get; set; }
    public string? Summary { get; set; }

}
