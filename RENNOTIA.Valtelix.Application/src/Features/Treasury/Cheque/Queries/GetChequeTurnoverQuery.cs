/*
 * Request for one cheque's turnover rows by its code, with State choosing outgoing or incoming
 * history.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries
{
    public class GetChequeTurnoverQuery : IRequest<BaseCommandResponse<IEnumerable<ChequeTurnoverDto>>>
    {
        public long Code { get; set; }
        public ChequeInOut State { get; set; }
    }
}
