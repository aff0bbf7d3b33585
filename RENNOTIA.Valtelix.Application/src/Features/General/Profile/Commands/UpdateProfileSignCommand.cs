/*
 * Replaces or removes the signed-in user's signature image by the same steps as the profile
 * picture command. The user code comes from the login token, and UpdateSignAsync stores Sign
 * unchanged. A log entry tells removal apart from replacement, and a translated success message is
 * returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Profile.Commands;

public class UpdateProfileSignCommand : IRequest<BaseCommandResponse<bool>>
{
    public byte[]? Sign { get; set; }
}

internal sealed class UpdateProfileSignCommandHandler : IRequestHandler<UpdateProfileSignCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public UpdateProfileSignCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateProfileSignCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var code = _tokenHelper.LoginInfo.UserCode;
        
        // Null and empty arrays both reach UpdateSignAsync unchanged, and only the log text below
        // separates them from a real image.
        await unitOfWork.UserRepository.UpdateSignAsync(code.ToInt(), request.Sign);
        // A length below 1 means removal, so null and empty arrays log the same text.
        await unitOfWork.UserRepository.InsertLogAsync((request.Sign == null || request.Sign.Length < 1) ? "حذف امضای پروفایل کاربر" : "تعویض امضای پروفایل کاربر", "Edit", code.ToString(), "");
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("امضای کاربر با موفقیت تعویض شد")
        };
    }
}
