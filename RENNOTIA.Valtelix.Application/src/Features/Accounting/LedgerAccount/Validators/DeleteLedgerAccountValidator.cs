/*
 * Rejects deleting a ledger account when its code is empty or when subsidiary accounts are still
 * linked to it, through the current unit of work.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Validators;

public class DeleteLedgerAccountValidator : AbstractValidator<DeleteLedgerAccountCommand>
{
    public DeleteLedgerAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد حساب کل وارد نشده است")).CustomAsync(async (code, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // A linked subsidiary account blocks the delete, and the message names the offending
            // code.
            if (await unitOfWork.SubsidiaryAccountRepository.HasLinkLedgerAccountAsync(code))
                context.AddFailure(string.Format(translate.GetValue("برای حساب کل {0} حساب معین تعریف شده امکان حذف وجود ندارد"), code));
        });
    }
}
