/*
 * Input for refunding paid cheques: the document summary and date, the cheque codes, and optional
 * account codes, which the handler uses instead of the correspondent when SubsidiaryAccountCode is
 * non-null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public class RefundPaidChequeCommand : IRequest<BaseCommandResponse<string>>
    {
        public string Summary { get; set; }
        public DateTime Date { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
    }
}
