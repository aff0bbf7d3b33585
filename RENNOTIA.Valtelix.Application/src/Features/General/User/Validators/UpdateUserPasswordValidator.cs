/*
 * Validates a password-change command. Three rules require the current, new and repeated passwords
 * to be non-empty. One async rule then checks that the new password matches its repeat and differs
 * from the current one. It also asks the user repository whether the current password is correct,
 * using the command's Code and DatabaseName.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Validators;

public class UpdateUserPasswordValidator : AbstractValidator<UpdateUserPasswordCommand>
{

    public UpdateUserPasswordValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once, in the constructor, and the async rule below captures
        // it. Each validation run therefore uses the instance taken when this validator was built.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.CurrentPassword).NotEmpty().WithMessage(translate.GetValue("لطفا کلمه عبور فعلی را وارد نمایید"));
        RuleFor(c => c.NewPassword).NotEmpty().WithMessage(translate.GetValue("لطفا کلمه عبور جدید را وارد نمایید"));
        RuleFor(c => c.RepeatNewPassword).NotEmpty().WithMessage(translate.GetValue("لطفا تکرار کلمه عبور جدید را وارد نمایید"));

        // This rule is separate from the NotEmpty rules above, so it still runs when one of them
        // has failed. Several of its failures can also be added in a single run.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            if (command.NewPassword != command.RepeatNewPassword)
                context.AddFailure(translate.GetValue("کلمه عبور جدید و تکرار آن برابر نیستند"));

            if (command.NewPassword == command.CurrentPassword)
                context.AddFailure(translate.GetValue("کلمه عبور جدید و فعلی نباید یکسان باشند"));


            // The entered password is transformed with CodeStringDotNet before the repository
            // compares it. The command's Code and DatabaseName pick the record checked.
            if ((await unitOfWork.UserRepository.IsPasswordCorrectasync(command.Code, command.CurrentPassword.CodeStringDotNet(), command.DatabaseName)).Not())
                context.AddFailure(translate.GetValue("کلمه عبور فعلی اشتباه است"));
        });
    }
}
