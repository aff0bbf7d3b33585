/*
 * Deletes a ledger account by code through MediatR. The handler deletes it, writes a "Del" log
 * entry with the code, and answers with Data set to true and a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands
{
    public class DeleteLedgerAccountCommand : IRequest<BaseCommandResponse<bool>>

    {
        public long Code { get; set; }
    }

    internal sealed class DeleteLedgerAccountCommandHandler
        : IRequestHandler<DeleteLedgerAccountCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext unitOfWorkContext;
        private Contracts.IHelpers.ITranslate translate;

        public DeleteLedgerAccountCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            Contracts.IHelpers.ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }

        public async Task<BaseCommandResponse<bool>>
            Handle(DeleteLedgerAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The delete runs before the log, so an exception from DeleteAsync leaves no log
            // entry.
            await unitOfWork.LedgerAccountRepository.DeleteAsync(request.Code);

            await unitOfWork.LedgerAccountRepository.InsertLogAsync(
                                translate.GetValue("حذف حساب کل"),
                                "Del",
                                request.Code.ToString());

            // Data is true on every path that returns, so a failure reaches the caller only as an
            // exception. The message shows the code because the command carries no name.
            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = string.Format(translate.GetValue("حساب کل {0} با موفقیت حذف شد"), request.Code)
            };
        }
    }
}
