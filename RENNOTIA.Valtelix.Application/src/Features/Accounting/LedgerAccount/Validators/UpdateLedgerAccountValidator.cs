/*
 * Requires only a code and a name of at most 255 characters. Unlike creation, it makes no
 * database, length or group-prefix checks.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Validators;

public class UpdateLedgerAccountValidator : AbstractValidator<UpdateLedgerAccountCommand>
{
    public UpdateLedgerAccountValidator(ITranslate translate)
    {
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد حساب کل وارد نشده است"));
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام حساب کل وارد نشده است")).MaximumLength(255).WithMessage(translate.GetValue("تعداد کاراکتر های وارد شده برای عنوان حساب کل بیش از حد مجاز است"));
    }
}
