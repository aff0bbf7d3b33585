/*
 * Replaces or clears the stored signature of the logged-in user, using the same steps as the
 * picture handler. The user code comes from the caller's token, the bytes go unchanged to
 * UpdateSignAsync, and then an edit log entry is written.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

public class UpdateUserSignCommand : IRequest<BaseCommandResponse<bool>>
{
    public byte[] Sign { get; set; }
}

internal sealed class UpdateUserSignCommandHandler : IRequestHandler<UpdateUserSignCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public UpdateUserSignCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateUserSignCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The code is taken from the token, so a caller can only change their own signature; the
        // command has no field that names another user.
        int userCode = _tokenHelper.LoginInfo.UserCode;
        await unitOfWork.UserRepository.UpdateSignAsync(userCode, request.Sign);
        // A null or zero-length Sign is logged as a deletion, and any other array is logged as a
        // replacement.
        await unitOfWork.UserRepository.InsertLogAsync((request.Sign == null || request.Sign.Length < 1)
                                                  ? "حذف امضای پروفایل کاربر"
                                                  : "تعویض امضای پروفایل کاربر", "Edit", userCode.ToString());
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("امضای کاربر با موفقیت تعویض شد") };
    }
}
