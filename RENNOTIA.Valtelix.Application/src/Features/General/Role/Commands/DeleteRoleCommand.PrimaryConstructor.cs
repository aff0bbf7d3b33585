/*
 * Deletes a role by code, then writes a log entry that records a translated caption, the action
 * "Del" and the code as text. It returns true with a translated success message. The checks that
 * the role exists and is not assigned to any user sit in DeleteRoleValidator, not in this handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Commands;

public class DeleteRoleCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteRoleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<DeleteRoleCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteRoleCommand request, CancellationToken cancellationToken)
    {
        var uow = _unitOfWorkContext.GetUnitOfWork();
        await uow.RoleRepository.DeleteAsync(request.Code);
        // The log is written only after DeleteAsync completes. If the delete throws, no log entry
        // is made.
        await uow.RoleRepository.InsertLogAsync(_translate.GetValue("حذف نقش سازمانی"), "Del", request.Code.ToString());

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("نقش سازمانی با موفقیت حذف شد"),
        };
    }
}
