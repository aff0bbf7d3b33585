/*
 * Rewrites an existing user from an UpdateUserCommand. It loads the stored user, applies the
 * guards below to the request, then builds a fresh User entity from the request and passes it to
 * UpdateAsync. Apart from the guarded fields, every value, including roles, comes from the request
 * as sent. An edit log entry is written after the update.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.UserAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

internal sealed class UpdateUserCommandHandler : IRequestHandler<UpdateUserCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public UpdateUserCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateUserCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var oldUser =
            await unitOfWork.UserRepository.GetAsync(request.Code);

        // A user editing their own record cannot change their own active or admin status: both
        // values are copied back from the stored user.
        if (oldUser.Code == _tokenHelper.LoginInfo.UserCode.ToInt())
        {
            request.IsActive = oldUser.IsActive;
            request.IsAdmin = oldUser.IsAdmin;
        }
        // This runs after the self-edit copy, so a non-admin caller always ends up with IsAdmin
        // false, even if their stored record says admin.
        if (_tokenHelper.LoginInfo.IsAdminUser.Not()) request.IsAdmin = false;
        // An empty password means keep the current one: the stored value is decoded here and
        // encoded again by CodeStringDotNet when the entity is built.
        if (request.Password.IsEmpty()) request.Password = oldUser.Password.DecodeStringDotNet();
        var entity = new Domain.Entities.General.UserAggregate.User(request.Name, request.Password.CodeStringDotNet(), request.CorrespondentCode
                                          , request.MobileNo, request.Email, request.Summary, request.IsAdmin, request.IsActive
                                          , request.ForceChangePass, request.PicThumb, request.IsValtelixInterface,
                                          request.Code);
        if (request.Roles != null)
        {
            foreach (var r in request.Roles)
                entity.AddRole(r);
        }
        await unitOfWork.UserRepository.UpdateAsync(entity);
        await unitOfWork.UserRepository.InsertLogAsync(_translate.GetValue("ویرایش کاربر"), "Edit", entity.Code.ToString());
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("کاربر با موفقیت ویرایش شد") };
    }
}
