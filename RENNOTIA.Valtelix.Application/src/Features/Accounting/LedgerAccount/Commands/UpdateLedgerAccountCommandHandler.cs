/*
 * Handles editing a ledger account. A LedgerAccount entity is built from the command and passed to
 * the repository update, then a log entry tagged Edit records the code. The response returns true
 * with a message naming the account.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;

public class UpdateLedgerAccountCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string LatinName { get; set; }
    public int State { get; set; }
    public long? FinancialStatementCode { get; set; }
}

internal sealed class UpdateLedgerAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateLedgerAccountCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateLedgerAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Unlike the create handler, no group account code is given here, because this command has
        // none; the constructor receives only five arguments.
        var entity = new Domain.Entities.Accounting.LedgerAccount(request.Code, request.Name, request.LatinName, request.State,
            request.FinancialStatementCode);

        await unitOfWork.LedgerAccountRepository.UpdateAsync(entity);

        await unitOfWork.LedgerAccountRepository
            .InsertLogAsync(translate.GetValue("ویرایش حساب کل"), "Edit", request.Code.ToString());

        // Data is set to true without checking what UpdateAsync did.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(translate.GetValue("حساب کل {0} با موفقیت ویرایش شد"), request.Name)
        };
    }
}
