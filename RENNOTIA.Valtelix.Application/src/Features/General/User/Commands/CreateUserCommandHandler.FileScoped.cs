/*
 * Creates a user from a CreateUserCommand. The requested admin flag is first limited by the
 * caller's token, the password is encoded with CodeStringDotNet, and both go into a new User
 * entity. Requested roles are attached to that entity, which is then inserted through the user
 * repository of the current unit of work. An audit entry follows the insert, and the response
 * carries the user's Code with a translated message.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.UserAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

internal sealed class CreateUserCommandHandler : IRequestHandler<CreateUserCommand, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public CreateUserCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<int>> Handle(CreateUserCommand request, CancellationToken cancellationToken)
    {
        // A caller who is not an admin can never create an admin: IsAdmin is forced to false
        // before the entity is built, whatever the client sent.
        if (_tokenHelper.LoginInfo.IsAdminUser.Not()) request.IsAdmin = false;
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var entity = new Domain.Entities.General.UserAggregate.User(request.Name, request.Password.CodeStringDotNet(), request.CorrespondentCode
                                          , request.MobileNo, request.Email, request.Summary, request.IsAdmin, request.IsActive
                                          , request.ForceChangePass, request.PicThumb, request.IsValtelixInterface,
                                          request.Code, request.WebUserId);

        // Roles is optional; when it is null the user is inserted without any roles added here.
        if (request.Roles != null)
        {
            foreach (var r in request.Roles)
                entity.AddRole(r);
        }
        await unitOfWork.UserRepository.InsertAsync(entity);
        // The log runs only after InsertAsync completes, so if the insert throws, no log entry is
        // written.
        await unitOfWork.UserRepository.InsertLogAsync(_translate.GetValue(":ایجاد کاربر جدید" + entity.WebUserId),"Ins", entity.Code.ToString());
        return new BaseCommandResponse<int>()
        {
            Data = entity.Code, Message = _translate.GetValue("کاربر با موفقیت ایجاد شد")
        };
    }
}
