/*
 * Deletes a group account by its Code. The handler calls the repository's DeleteAsync, logs the
 * removal, and reports success. If either awaited call throws, the exception propagates and no
 * response is built.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
public class DeleteGroupAccountCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteGroupAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<DeleteGroupAccountCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteGroupAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        await unitOfWork.GroupAccountRepository.DeleteAsync(request.Code);
        // The log entry uses the action tag "Del" and the requested code as a string.
        await unitOfWork.GroupAccountRepository.InsertLogAsync(translate.GetValue("حذف گروه حساب"), "Del", request.Code.ToString());
        // Data is true whenever both awaits complete; it carries no count of removed rows.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("حساب گروه با موفقیت حذف شد")
        };
    }
}
