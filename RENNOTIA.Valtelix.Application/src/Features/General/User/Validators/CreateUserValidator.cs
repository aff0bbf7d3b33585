/*
 * Validates a create-user command in two stages. It first includes every rule of the shared
 * UserValidator. It then runs one asynchronous check against the user repository that rejects a
 * name already stored and, when a mobile number is given, a mobile number already stored. Both
 * checks always run, so a command can collect both failures at once.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Validators;

public class CreateUserValidator : AbstractValidator<CreateUserCommand>
{
    public CreateUserValidator(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration,
        ITranslate translate)
    {
        Include(new UserValidator(configuration, translate));

        // The rule targets the whole command so both repository lookups share one unit of work and
        // add failures through the same context.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            if (await unitOfWork.UserRepository.IsNameExistsAsync(command.Name,null))
            {
                context.AddFailure(translate.GetValue("نام کاربر تکراریست"));
            }

            // With no mobile number, the duplicate lookup is skipped entirely, so users created
            // without one never collide on it.
            if (command.MobileNo.IsNotEmpty())
            {
                if (await unitOfWork.UserRepository.IsMobileNoExistsAsync(command.MobileNo,null))
                {
                    context.AddFailure(translate.GetValue("شماره همراه قبلا برای کاربر دیگری تعریف شده است"));
                }
            }
        });
    }
}
