/*
 * Replaces or clears the profile thumbnail of the logged-in user. The target user code always
 * comes from the caller's token, never from the command, so a caller can only change their own
 * picture. The bytes are stored as given, and the log text depends on whether any bytes were sent.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

public class UpdateUserPicThumbCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// A null or empty array is treated as removing the picture, as the log branch below shows.
    /// </summary>
    public byte[] PicThumb { get; set; }
}

internal sealed class UpdateUserPicThumbCommandHandler : IRequestHandler<UpdateUserPicThumbCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
    public UpdateUserPicThumbCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateUserPicThumbCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        int userCode = _tokenHelper.LoginInfo.UserCode;
        await unitOfWork.UserRepository.UpdatePicThumbAsync(userCode, request.PicThumb);
        // Null and zero-length arrays are both logged as a deletion. For example, new byte[0] logs
        // the delete text, while a 1-byte array logs the replace text.
        await unitOfWork.UserRepository.InsertLogAsync((request.PicThumb == null || request.PicThumb.Length < 1)
                                                  ? "حذف تصویر پروفایل کاربر"
                                                  : "تعویض تصویر پروفایل کاربر", "Edit", userCode.ToString());
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("تصویر کاربر با موفقیت تعویض شد") };
    }
}
