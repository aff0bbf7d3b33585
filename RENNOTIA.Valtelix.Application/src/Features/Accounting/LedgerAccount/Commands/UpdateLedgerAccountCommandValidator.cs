/*
 * Checks a ledger-account update: the name must be present and the code must be a positive
 * three-digit number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;

public sealed class UpdateLedgerAccountCommandValidator : AbstractValidator<UpdateLedgerAccountCommand>
{
    public UpdateLedgerAccountCommandValidator(ITranslate translate)
    {
        RuleFor(a => a.Name).NotEmpty().WithMessage(translate.GetValue("نام حساب کل وارد نشده است"));

        // Cascade Stop skips the length check after a failure. For example, -12 fails GreaterThan,
        // 45 fails the length check and 120 passes both.
        RuleFor(a => a.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("کد حساب کل نامعتبر است")).Must(a => a.ToString().Length == 3).WithMessage(translate.GetValue("کد حساب کل باید یک عدد سه رقمی باشد و با کد گروه خود شروع شود"));
    }
}
