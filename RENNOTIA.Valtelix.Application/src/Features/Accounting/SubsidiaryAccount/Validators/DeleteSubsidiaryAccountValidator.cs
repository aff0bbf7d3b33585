/*
 * Blocks deleting a subsidiary account while other records still reference it. After checking that
 * Code is present, an async rule asks five repositories in turn whether the account is linked:
 * treasury documents, accounting documents, cost or income types, cash desks and bank accounts.
 * Every check runs and adds its own translated message naming the code, so one request can report
 * up to five reasons.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Validators;

public class DeleteSubsidiaryAccountValidator : AbstractValidator<DeleteSubsidiaryAccountCommand>
{
    public DeleteSubsidiaryAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Uses the same translated "code not entered" message as the create and update validators.
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد حساب معین وارد نشده است"));

        // This is a separate rule, so with default cascade settings these lookups run even when
        // Code is empty.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();


            // The checks are awaited one after another on the same unit of work rather than in
            // parallel, and none of them stops the others.
            if (await unitOfWork.TreasuryDocumentRepository.HasLinkSubsidiaryAccountAsync(command.Code))
            {
                context.AddFailure(string.Format(translate.GetValue("معین {0} دارای گردش در اسناد خزانه می باشد، امکان حذف وجود ندارد"), command.Code));
            }

            if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountAsync(command.Code))
            {
                context.AddFailure(string.Format(translate.GetValue("معین {0} دارای گردش در اسناد حسابداری می باشد، امکان حذف وجود ندارد"), command.Code));
            }

            if (await unitOfWork.CostIncomeTypeRepository.HasLinkSubsidiaryAccountAsync(command.Code))
            {
                context.AddFailure(string.Format(translate.GetValue("معین {0} دارای حساب در انواع هزینه یا درآمد می باشد، امکان حذف وجود ندارد"), command.Code));
            }

            if (await unitOfWork.CashDeskRepository.HasLinkSubsidiaryAccountAsync(command.Code))
            {
                context.AddFailure(string.Format(translate.GetValue("معین {0} در تعریف صندوق خزانه استفاده شده، امکان حذف وجود ندارد"), command.Code));

            }

            // The last check, for bank accounts; a new kind of link would be added here as another
            // independent if block.
            if (await unitOfWork.BankAccountRepository.HasLinkSubsidiaryAccountAsync(command.Code))
            {
                context.AddFailure(string.Format(translate.GetValue("معین {0} در تعریف حساب بانکی استفاده شده، امکان حذف وجود ندارد"), command.Code));
            }
        });
    }
}
