/*
 * Validates a command that creates a ledger account, using FluentValidation. Field rules check
 * that the code, name and group code are present and that the name is at most 255 characters. One
 * async rule then checks the whole command against the database and against lengths from the
 * logged-in user's token info. Each failure in that rule is added separately, so several
 * translated messages can come back together.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Validators;

public class CreateLedgerAccountValidator : AbstractValidator<CreateLedgerAccountCommand>
{
    public CreateLedgerAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد حساب کل وارد نشده است"));
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام حساب کل وارد نشده است")).MaximumLength(255).WithMessage(translate.GetValue("تعداد کاراکتر های وارد شده برای عنوان حساب کل بیش از حد مجاز است"));
        RuleFor(c => c.GroupAccountCode).NotEmpty().WithMessage(translate.GetValue("کد گروه حساب وارد نشده است"));

        // The rule targets the whole command because the prefix check needs both Code and
        // GroupAccountCode.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            if (await unitOfWork.LedgerAccountRepository.IsEntityExistsAsync(command.Code))
                context.AddFailure(string.Format(translate.GetValue("کد کل {0} قبلا در سیستم ثبت شده است"), command.Code));
            // The code must be exactly LedgerAccountLength characters long, neither shorter nor
            // longer.
            if (command.Code.ToStringEmpty().Length != tokenHelper.LoginInfo.LedgerAccountLength)
                context.AddFailure(string.Format(translate.GetValue("کد حساب کل باید به طول {0} کاراکتر باشد"), tokenHelper.LoginInfo.LedgerAccountLength));
            if (!await unitOfWork.GroupAccountRepository.IsEntityExistsAsync(command.GroupAccountCode))
                context.AddFailure(translate.GetValue("کد حساب گروه نامعتبر است"));
            // The length test runs first, so with || Substring is never reached for a code shorter
            // than the group prefix. For example, with GroupAccountLength 2 and group 11, code
            // 1105 passes, but 2105 fails.
            if (command.Code.ToStringEmpty().Length < tokenHelper.LoginInfo.GroupAccountLength || command.Code.ToStringEmpty().Substring(0, tokenHelper.LoginInfo.GroupAccountLength) != command.GroupAccountCode.ToStringEmpty())
                context.AddFailure(translate.GetValue("کد حساب کل باید با کد گروه مرتبط با آن شروع شود"));
        });
    }
}
