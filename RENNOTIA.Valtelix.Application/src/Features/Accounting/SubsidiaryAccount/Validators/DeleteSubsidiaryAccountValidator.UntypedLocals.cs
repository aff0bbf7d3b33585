/*
 * Validates a request to delete a subsidiary account. The code must be set. An asynchronous check
 * then refuses deletion while the account is still referenced by treasury documents, accounting
 * documents, cost or income types, cash desks or bank accounts, adding one translated failure for
 * each kind of reference found.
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
        // NotEmpty fails on null or on the default value of Code's type.
        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد حساب معین وارد نشده است"));

        // This is a separate rule from the Code rule, so under FluentValidation's default cascade
        // it still runs when Code is empty. The checks are not chained: a code referenced in three
        // places gets three failures.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                // One unit of work serves all five repository lookups below.
                var unitOfWork = unitOfWorkContext.GetUnitOfWork();

                // Each lookup is awaited before the next starts, so they run one after another,
                // and each message places the code into its {0} slot.
                if (await unitOfWork.TreasuryDocumentRepository.HasLinkSubsidiaryAccountAsync(command.Code))
                {
                    context.AddFailure(
                        string.Format(
                            translate.GetValue("معین {0} دارای گردش در اسناد خزانه می باشد، امکان حذف وجود ندارد"),
                            command.Code));
                }

                if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountAsync(command.Code))
                {
                    context.AddFailure(
                        string.Format(
                            translate.GetValue("معین {0} دارای گردش در اسناد حسابداری می باشد، امکان حذف وجود ندارد"),
                            command.Code));
                }

                if (await unitOfWork.CostIncomeTypeRepository.HasLinkSubsidiaryAccountAsync(command.Code))
                {
                    context.AddFailure(
                        string.Format(
                            translate.GetValue("معین {0} دارای حساب در انواع هزینه یا درآمد می باشد، امکان حذف وجود ندارد"),
                            command.Code));
                }

                if (await unitOfWork.CashDeskRepository.HasLinkSubsidiaryAccountAsync(command.Code))
                {
                    context.AddFailure(
                        string.Format(
                            translate.GetValue("معین {0} در تعریف صندوق خزانه استفاده شده، امکان حذف وجود ندارد"),
                            command.Code));
                }
                
                if (await unitOfWork.BankAccountRepository.HasLinkSubsidiaryAccountAsync(command.Code))
                {
                    context.AddFailure(
                        string.Format(
                            translate.GetValue("معین {0} در تعریف حساب بانکی استفاده شده، امکان حذف وجود ندارد"),
                            command.Code));
                }
            });
    }
}
