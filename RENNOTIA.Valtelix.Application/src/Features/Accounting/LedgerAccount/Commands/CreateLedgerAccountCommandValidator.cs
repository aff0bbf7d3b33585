/*
 * Checks a create-ledger-account command: the name must be present, and the code must be a
 * positive three-digit number whose text starts with the group code and that is not stored yet.
 * The group code must also exist. Messages pass through translate, and both existence checks use
 * one unit of work that is taken when the validator is built.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;

public sealed class CreateLedgerAccountCommandValidator : AbstractValidator<CreateLedgerAccountCommand>
{

    public CreateLedgerAccountCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(a => a.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام حساب کل وارد نشده است"));

        RuleFor(a => a.Code)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد حساب کل نامعتبر است"))
            .Must((cmd, a) => a.ToString().Length == 3 && a.ToString().StartsWith(cmd.GroupAccountCode.ToString(), StringComparison.Ordinal))
            .WithMessage(translate.GetValue("کد حساب کل باید یک عدد سه رقمی باشد و با کد گروه خود شروع شود"))
            .MustAsync(async (code, token) =>
            {
                return !await unitOfWork.LedgerAccountRepository.IsEntityExistsAsync(code);
            })
            .WithMessage(a => string.Format(translate.GetValue("کد کل {0} قبلا در سیستم ثبت شده است"), a.Code));

        RuleFor(a => a.GroupAccountCode)
            .MustAsync(async (groupCode, token) =>
            {
                return await unitOfWork.GroupAccountRepository.IsEntityExistsAsync(groupCode);
            })
            .WithMessage(translate.GetValue("کد حساب گروه نامعتبر است"));


    }


}
