/*
 * Validates a password change. The three password fields must be non-empty, and the new password
 * must match its repeat and differ from the current one. The current password is encoded with the
 * same CodeStringDotNet call the handler uses to store passwords, and the repository must accept
 * it for the given Code and DatabaseName.
 */
using FluentValidation;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Profile.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.Profile.Validators;

public class UpdateProfilePasswordValidator : AbstractValidator<UpdateProfilePasswordCommand>
{
    public UpdateProfilePasswordValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once here and captured by the async rule below.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.CurrentPassword)
            .NotEmpty().WithMessage(translate.GetValue("لطفا کلمه عبور فعلی را وارد نمایید"));
        RuleFor(c => c.NewPassword)
            .NotEmpty().WithMessage(translate.GetValue("لطفا کلمه عبور جدید را وارد نمایید"));
        RuleFor(c => c.RepeatNewPassword)
            .NotEmpty().WithMessage(translate.GetValue("لطفا تکرار کلمه عبور جدید را وارد نمایید"));
        // The whole command is checked at once, so several failures can be reported together with
        // the NotEmpty ones.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            if (command.NewPassword != command.RepeatNewPassword)
            {
                context.AddFailure(translate.GetValue("کلمه عبور جدید و تکرار آن برابر نیستند"));
            }
            // Two nulls compare equal, so a request with empty new and current passwords also
            // fails this check.
            if (command.NewPassword == command.CurrentPassword)
            {
                context.AddFailure(translate.GetValue("کلمه عبور جدید و فعلی نباید یکسان باشند"));
            }
            if (!await unitOfWork.UserRepository.IsPasswordCorrectasync(command.Code, command.CurrentPassword.CodeStringDotNet(), command.DatabaseName))
            {
                context.AddFailure(translate.GetValue("کلمه عبور فعلی اشتباه است"));
            }
        });
    }
}
