/*
 * Handles deleting a ledger account by code. The repository delete runs first, then a log entry
 * tagged Del records the code. The response returns true with a message that names the code rather
 * than an account name, because the command carries only the code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;

public class DeleteLedgerAccountCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteLedgerAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteLedgerAccountCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteLedgerAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.LedgerAccountRepository.DeleteAsync(request.Code);

        await unitOfWork.LedgerAccountRepository
            .InsertLogAsync(translate.GetValue("حذف حساب کل"), "Del", request.Code.ToString());

        // Data is true whenever DeleteAsync returns without throwing; this handler never inspects
        // the outcome of the delete.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(translate.GetValue("حساب کل {0} با موفقیت حذف شد"), request.Code)
        };
    }
}
