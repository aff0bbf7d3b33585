/*
 * Updates a ledger account through MediatR. The handler rebuilds a LedgerAccount entity from the
 * command, passes it to UpdateAsync, writes an "Edit" log entry with the code, and returns Data
 * set to true with a translated message naming the account.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands
{
    /// <summary>
    /// Code selects the account to change; unlike the create command, this one has no
    /// GroupAccountCode.
    /// </summary>
    public class UpdateLedgerAccountCommand:IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string LatinName { get; set; }
        public int State { get; set; }
        public long? FinancialStatementCode { get; set; }
    }

    internal sealed class UpdateLedgerAccountCommandHandler
        : IRequestHandler<UpdateLedgerAccountCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext unitOfWorkContext;
        private Contracts.IHelpers.ITranslate translate;

        public UpdateLedgerAccountCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            Contracts.IHelpers.ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }

        public async Task<BaseCommandResponse<bool>>
            Handle(UpdateLedgerAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // Only five values go to the constructor, so the group account code is not part of the
            // entity built for the update.
            var ledgerAccount = new Domain.Entities.Accounting.LedgerAccount(
                request.Code,
                request.Name,
                request.LatinName,
                request.State,
                request.FinancialStatementCode);

            await unitOfWork.LedgerAccountRepository.UpdateAsync(ledgerAccount);

            // The log follows the update, so a failing UpdateAsync stops the handler before any
            // log is written.
            await unitOfWork.LedgerAccountRepository.InsertLogAsync(
                                translate.GetValue("ویرایش حساب کل"),
                                "Edit",
                                request.Code.ToString());

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = string.Format(translate.GetValue("حساب کل {0} با موفقیت ویرایش شد"), request.Name)
            };
        }
    }
}
