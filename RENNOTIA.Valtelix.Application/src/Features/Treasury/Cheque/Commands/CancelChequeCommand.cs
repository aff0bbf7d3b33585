/*
 * Request data listing cheque codes with a date, an optional summary and optional subsidiary,
 * detail, cost-center and project account codes. The sender receives a BaseCommandResponse
 * carrying a string.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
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
