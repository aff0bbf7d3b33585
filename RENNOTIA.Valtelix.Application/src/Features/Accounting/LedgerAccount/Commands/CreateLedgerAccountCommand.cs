/*
 * Carries the fields of a new ledger account and handles it through MediatR. The handler builds a
 * LedgerAccount entity, inserts it, writes an "Ins" log entry keyed by the code, and returns the
 * code with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands
{
    public class CreateLedgerAccountCommand : IRequest<BaseCommandResponse<long>>
    {
        public long Code { get; set; }
        public long GroupAccountCode { get; set; }
        public string Name { get; set; }
        public string LatinName { get; set; }
        public int State { get; set; }
        public long? FinancialStatementCode { get; set; }
    }

    /// <summary>
    /// The fields hold the context and translator injected into the handler; the unit of work is
    /// fetched from the context on each Handle call.
    /// </summary>
    internal sealed class CreateLedgerAccountCommandHandler
        : IRequestHandler<CreateLedgerAccountCommand, BaseCommandResponse<long>>
    {
        private IUnitOfWorkContext unitOfWorkContext;
        private Contracts.IHelpers.ITranslate translate;

        public CreateLedgerAccountCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            Contracts.IHelpers.ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }

        public async Task<BaseCommandResponse<long>>
            Handle(CreateLedgerAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            var ledgerAccount = new Domain.Entities.Accounting.LedgerAccount(
                request.Code,
                request.Name,
                request.LatinName,
                request.State,
                request.FinancialStatementCode,
                request.GroupAccountCode);

            // The log is written only after the insert returns. If the insert throws, no log entry
            // is made and no response is built.
            await unitOfWork.LedgerAccountRepository.InsertAsync(ledgerAccount);

            await unitOfWork.LedgerAccountRepository.InsertLogAsync(
                translate.GetValue("ایجاد حساب کل جدید"),
                "Ins",
                ledgerAccount.Code.ToString());

            // Data is read from the entity's Code, and the message names the account by
            // request.Name rather than by its code.
            return new BaseCommandResponse<long>()
            {
                Data = ledgerAccount.Code,
                Message = string.Format(translate.GetValue("حساب کل {0} با موفقیت ثبت شد"), request.Name)
            };
        }
    }
}
