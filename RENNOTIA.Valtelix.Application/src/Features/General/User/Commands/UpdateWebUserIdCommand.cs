/*
 * Links a user to a web user id. The given WebUserId is stored for the user with Code in the named
 * database, then an edit log entry is written to that same database. The response is true if
 * neither call throws.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

public class UpdateWebUserIdCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
    public long WebUserId { get; set; }
    /// <summary>
    /// The database name is supplied by the command rather than by the login token, so both the
    /// update and the log target whichever database the caller names.
    /// </summary>
    public string DatabaseName { get; set; }
}

internal sealed class UpdateWebUserIdCommandHandler : IRequestHandler<UpdateWebUserIdCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateWebUserIdCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateWebUserIdCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        await unitOfWork.UserRepository.UpdateWebUserIdAsync(request.Code, request.WebUserId, request.DatabaseName);
        await unitOfWork.UserRepository.InsertLogAsync(_translate.GetValue("ثبت نام کاربر کلود"), "Edit", request.Code.ToString(), request.DatabaseName);
        return new BaseCommandResponse<bool>() { Data = true };
    }
}
