/*
 * Validates a create-group-account command by first running the shared code and name rules. It
 * then runs an async rule on Code that asks the repository whether an account with that code
 * already exists, and compares the code's length with the group account length taken from the
 * login info.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators;

public class CreateGroupAccountValidator : AbstractValidator<CreateGroupAccountCommand>
{
    public CreateGroupAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        Include(new GroupAccountValidator(translate));
        RuleFor(c => c.Code)
        .CustomAsync(async (code, context, token) =>
        {
            if (await unitOfWork.GroupAccountRepository.IsEntityExistsAsync(code))
            {
                context.AddFailure(string.Format(translate.GetValue("شماره حساب {0} قبلا در سیستم ثبت شده است"), code));
            }

            // This check runs whether or not the duplicate check failed, so a single code can
            // produce both failure messages.
            if (code.ToStringEmpty().Length != tokenHelper.LoginInfo.GroupAccountLength)
            {
                context.AddFailure(string.Format(translate.GetValue("کد حساب گروه باید به طول {0} کاراکتر باشد"), tokenHelper.LoginInfo.GroupAccountLength));
            }
        });
    }
}
