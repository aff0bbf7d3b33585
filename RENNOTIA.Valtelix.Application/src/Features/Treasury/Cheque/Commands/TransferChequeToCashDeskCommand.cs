/*
 * Input for moving received cheques to a cash desk: the document summary and date, the cheque
 * codes, and the target CashDeskCode.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public class TransferChequeToCashDeskCommand : IRequest<BaseCommandResponse<string>>
    {
        public string Summary { get; set; }
        public DateTime Date { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
        public long CashDeskCode { get; set; }
    }
}
