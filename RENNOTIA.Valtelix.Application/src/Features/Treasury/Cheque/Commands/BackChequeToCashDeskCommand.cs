/*
 * Request data naming the cheques to return, the target cash desk, the document date and summary,
 * and a bounced flag.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public class BackChequeToCashDeskCommand : IRequest<BaseCommandResponse<string>>
    {
        public string? Summary { get; set; }
        public DateTime Date { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
        public long CashDeskCode { get; set; }
        public bool IsBounced { get; set; }
    }
}
