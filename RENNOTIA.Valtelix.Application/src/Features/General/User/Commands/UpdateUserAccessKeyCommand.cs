/*
 * Regenerates the access key of the user named by Code. The repository updates the key, then
 * deletes that user's access-key sessions in the caller's database, then writes an edit log entry.
 * Because the calls run in this order, sessions are removed only after the key update succeeds,
 * and the response is true whenever none of the calls throws.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;


public class UpdateUserAccessKeyCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

internal sealed class UpdateUserAccessKeyCommandHandler : IRequestHandler<UpdateUserAccessKeyCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public UpdateUserAccessKeyCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateUserAccessKeyCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The database name comes from the logged-in caller's token, not from the command, so
        // sessions are cleared in the caller's own database.
        var databaseName = _tokenHelper.LoginInfo.Database;
        await unitOfWork.UserRepository.UpdateAccessKeyAsync(request.Code);
        await unitOfWork.WebSessionRepository.DeleteUserAccessKeySessionAsync(request.Code, databaseName);
        await unitOfWork.UserRepository.InsertLogAsync(_translate.GetValue("ایجاد کلید کاربر"), "Edit", request.Code.ToString());
        return new BaseCommandResponse<bool>() { Data = true };
    }
}
