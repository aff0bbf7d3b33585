/*
 * Changes the password of the user with the given Code in the named database. NewPassword is
 * encoded with CodeStringDotNet and stored through UpdatePasswordAsync. An edit log entry is then
 * written to the same database, and the response is true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

public class UpdateUserPasswordCommand : IRequest<BaseCommandResponse<bool>>
{
    public string NewPassword { get; set; }
    public string RepeatNewPassword { get; set; }
    public string CurrentPassword { get; set; }
    public int Code { get; set; }
    /// <summary>
    /// DatabaseName comes from the command, not from a login token, and it selects the database for
    /// both the password update and the log.
    /// </summary>
    public string DatabaseName { get; set; }
}



internal sealed class UpdateUserPasswordCommandHandler : IRequestHandler<UpdateUserPasswordCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateUserPasswordCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateUserPasswordCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        await unitOfWork.UserRepository.UpdatePasswordAsync(request.Code, request.NewPassword.CodeStringDotNet(),
            request.DatabaseName);
        // DatabaseName is passed here as well, so the audit entry lands in the same database as
        // the changed password.
        await unitOfWork.UserRepository.InsertLogAsync(_translate.GetValue("تعویض کلمه عبور کاربر"), "Edit", request.Code.ToString(),request.DatabaseName);
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("کلمه عبور با موفقیت تعویض شد") };
    }
}
