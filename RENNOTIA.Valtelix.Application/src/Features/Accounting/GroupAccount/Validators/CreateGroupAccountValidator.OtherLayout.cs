/*
 * Validates a group account create command. It first reuses the shared code and name rules from
 * GroupAccountValidator. It then checks asynchronously that the code is not already stored and
 * that its length matches the logged-in user's GroupAccountLength. One unit of work is taken at
 * construction and captured by the rule, so every validation run by this instance queries through
 * it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators
{
    public class CreateGroupAccountValidator : AbstractValidator<CreateGroupAccountCommand>
    {
        public CreateGroupAccountValidator(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            Include(new GroupAccountValidator(translate));

            // The existence check and the length check run independently, so one code can produce
            // two failures.
            RuleFor(c => c.Code)
                .CustomAsync(async (code, context, token) =>
                {
                    // CheckExist Code
                    if (await unitOfWork.GroupAccountRepository.IsEntityExistsAsync(code))
                    {
                        context.AddFailure(string.Format(translate.GetValue("شماره حساب {0} قبلا در سیستم ثبت شده است"), code));
                    }

                    // CheckLength Code
                    if (code.ToStringEmpty().Length != tokenHelper.LoginInfo.GroupAccountLength)
                    {
                        context.AddFailure(string.Format(translate.GetValue("کد حساب گروه باید به طول {0} کاراکتر باشد"), tokenHelper.LoginInfo.GroupAccountLength));
                    }
                });

        }
    }
}
