/*
 * Replaces or removes the signed-in user's profile thumbnail. The user code comes from the login
 * token rather than from the request, and the repository stores PicThumb as given. A log entry
 * records whether the change was a removal or a replacement, and a translated success message is
 * returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Profile.Commands;

public class UpdateProfilePicThumbCommand : IRequest<BaseCommandResponse<bool>>
{
    public byte[]? PicThumb { get; set; }
}

internal sealed class UpdateProfilePicThumbCommandHandler : IRequestHandler<UpdateProfilePicThumbCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public UpdateProfilePicThumbCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateProfilePicThumbCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // UserCode is converted with ToInt for the update and with ToString for the log, so both
        // calls refer to the same token user.
        var code = _tokenHelper.LoginInfo.UserCode;
        
        await unitOfWork.UserRepository.UpdatePicThumbAsync(code.ToInt(), request.PicThumb);
        // A null or zero-length array counts as removal and picks the first fixed text, while any
        // non-empty array picks the second. The last argument is an empty string, where the
        // password command passes DatabaseName.
        await unitOfWork.UserRepository.InsertLogAsync((request.PicThumb == null || request.PicThumb.Length < 1) ? "حذف تصویر پروفایل کاربر" : "تعویض تصویر پروفایل کاربر", "Edit", code.ToString(), "");
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("تصویر کاربر با موفقیت تعویض شد")
        };
    }
}
