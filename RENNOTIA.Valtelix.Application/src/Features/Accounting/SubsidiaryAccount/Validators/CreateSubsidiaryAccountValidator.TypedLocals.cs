/*
 * Checks a create subsidiary account command before it runs. Code must be present, and Name must
 * be present and no longer than 255 characters. An async rule over the whole command then checks
 * four things against repositories and login settings: the code is not already taken, its length
 * matches the configured subsidiary length, the ledger account exists, and the code begins with
 * that ledger code. Each check adds its own failure, so one command can report several messages.
 * Every message goes through translate.GetValue.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Validators;

public class CreateSubsidiaryAccountValidator : AbstractValidator<CreateSubsidiaryAccountCommand>
{
    public CreateSubsidiaryAccountValidator(IUnitOfWorkContext unitOfWorkContext
        , ITranslate translate
        , ITokenHelper tokenHelper)
    {
        unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد حساب معین وارد نشده است"));
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام حساب معین وارد نشده است")).MaximumLength(255).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان حساب معین بیش از حد مجاز است"));
        // This rule is separate from the field rules above, so with default cascade settings it
        // still runs when Code or Name has already failed.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            if (await unitOfWork.SubsidiaryAccountRepository.IsEntityExistsAsync(command.Code))
            {
                context.AddFailure(string.Format(translate.GetValue("کد حساب معین {0} قبلا در سیستم ثبت شده است"), command.Code));
            }

            // The code's text length must equal SubsidiaryAccountLength from the login info. With
            // a length of 6, code 101001 passes and 10100 fails.
            if (command.Code.ToStringEmpty().Length != tokenHelper.LoginInfo.SubsidiaryAccountLength)
            {
                context.AddFailure(string.Format(translate.GetValue("کد حساب معین باید به طول {0} کاراکتر باشد"), tokenHelper.LoginInfo.SubsidiaryAccountLength));
            }

            if (!await unitOfWork.LedgerAccountRepository.IsEntityExistsAsync(command.LedgerAccountCode))
            {
                context.AddFailure(translate.GetValue("کد حساب کل نامعتبر است"));
            }

            // The Length test comes first so that Substring, through the short-circuiting ||,
            // never asks for more characters than the code has. With LedgerAccountLength 3 and
            // ledger code 101, code 101001 passes and 102001 fails.
            if (command.Code.ToStringEmpty().Length < (int)tokenHelper.LoginInfo.LedgerAccountLength
                || command.Code.ToStringEmpty().Substring(0, (int)tokenHelper.LoginInfo.LedgerAccountLength) != command.LedgerAccountCode.ToStringEmpty())
            {
                context.AddFailure(translate.GetValue("کد حساب معین باید با کد حساب کل مرتبط با آن شروع شود"));
            }
        });
    }
}
