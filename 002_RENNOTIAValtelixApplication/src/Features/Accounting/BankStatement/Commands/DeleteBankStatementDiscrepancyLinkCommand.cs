using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands
{
    public class DeleteBankStatementDiscrepancyLinkCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Holds link codes, not article or statement line codes.
        /// </summary>
        public IEnumerable<long> LinkCodes { get; set; }
        public long BankStatementCode { get; set; }
    }
}
