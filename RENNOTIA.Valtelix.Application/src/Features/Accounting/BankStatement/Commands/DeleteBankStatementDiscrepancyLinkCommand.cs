/*
 * Removes bank discrepancy links by their link codes through BankStatementRepository, then writes
 * a "Del" log entry under the statement's code. The response reports true whenever both calls
 * finish without throwing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands
{
    public class DeleteBankStatementDiscrepancyLinkCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Holds link codes, not article or statement line codes.
        /// </summary>
        public IEnumerable<long> LinkCodes { get; set; }
        /// <summary>
        /// Used only as the key of the log entry; the delete itself does not read it.
        /// </summary>
        public long BankStatementCode { get; set; }
    }


    internal sealed class DeleteBankStatementDiscrepancyLinkCommandHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<DeleteBankStatementDiscrepancyLinkCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(DeleteBankStatementDiscrepancyLinkCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The delete runs before the log, so the log entry is written only if the delete does
            // not throw.
            await unitOfWork.BankStatementRepository.DeleteDiscrepancyLinkAsync(request.LinkCodes);
            await unitOfWork.BankStatementRepository.InsertLogAsync("حذف ارتباط مغایرت بانکی", "Del", request.BankStatementCode.ToString());

            return new BaseCommandResponse<bool> { Data = true };
        }
    }
}
