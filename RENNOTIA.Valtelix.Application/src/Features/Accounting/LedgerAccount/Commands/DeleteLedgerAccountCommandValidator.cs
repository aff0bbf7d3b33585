/*
 * Refuses to delete a ledger account whose code is not positive, or for which the
 * subsidiary-account repository reports a related account.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;

public sealed class DeleteLedgerAccountCommandValidator : AbstractValidator<DeleteLedgerAccountCommand>
{
    public DeleteLedgerAccountCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {


        // Stop keeps a code of zero or less from reaching the repository. Here the unit of work is
        // fetched when the rule runs, not when the validator is built.
        RuleFor(gl => gl.Code)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد حساب کل نامعتبر است"))
            .MustAsync(async (code, token) =>
            {
                return !await unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.IsRelevantLedgerAccountAsync(code);

            })
            .WithMessage(gl => string.Format(translate.GetValue("برای حساب کل {0} حساب معین تعریف شده امکان حذف وجود ندارد"), gl.Code));

    }
}
