/*
 * Holds the data for cancelling a set of cheques by code: a date, an optional summary and four
 * optional account codes that may each be left null.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public class CancelChequeCommand : IRequest<BaseCommandResponse<string>>
    {
        public string? Summary { get; set; }
        public DateTime Date { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
    }
}
