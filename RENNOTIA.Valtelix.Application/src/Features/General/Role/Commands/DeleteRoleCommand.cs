/*
 * Deletes a role by its code through the role repository. It then logs the action through the same
 * repository with a translated title, the tag "Del" and the code as text. It returns true with a
 * translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Commands;

public class DeleteRoleCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteRoleCommandHandler : IRequestHandler<DeleteRoleCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;

    public DeleteRoleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteRoleCommand request, CancellationToken cancellationToken)
    {
        var work = _unitOfWorkContext.GetUnitOfWork();

        // Deletion comes before logging, so if DeleteAsync throws, no log entry is written. The
        // existence and user-link rules for this command live in DeleteRoleValidator.
        await work.RoleRepository.DeleteAsync(request.Code);

        await work.RoleRepository.InsertLogAsync(_translate.GetValue("حذف نقش سازمانی"), "Del", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("نقش سازمانی با موفقیت حذف شد"),
        };
    }
}
