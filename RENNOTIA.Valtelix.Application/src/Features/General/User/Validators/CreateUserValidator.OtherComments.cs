/*
 * Validates a user-creation command. It pulls in the shared UserValidator rules, then runs one
 * async custom rule that asks the user repository whether the name, and then the mobile number, is
 * already taken. Each clash adds its own translated failure.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using Utils;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Validators;

public class CreateUserValidator : AbstractValidator<CreateUserCommand>
{
    public CreateUserValidator(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration, ITranslate translate)
    {
        Include(new UserValidator(configuration, translate));

        // The rule targets the whole command, so both lookups share one unit of work fetched per
        // validation run, and a duplicate name and a duplicate mobile number can both be reported
        // at once.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            if (await unitOfWork.UserRepository.IsNameExistsAsync(command.Name))
                context.AddFailure(translate.GetValue("نام کاربر تکراریست"));

            // An empty mobile number skips the uniqueness lookup, so a user with no number never
            // clashes with another.
            if (command.MobileNo.IsNotEmpty())
            {
                if (await unitOfWork.UserRepository.IsMobileNoExistsAsync(command.MobileNo))
                    context.AddFailure(translate.GetValue("شماره همراه قبلا برای کاربر دیگری تعریف شده است"));
            }

        });

    }
}
