/*
 * Validates a settlement command before it runs. It requires non-empty debit article codes and
 * payment items. It then loads the matching installments and fails when none exist, or when they
 * span more than one correspondent or more than one document type. The settlement handler depends
 * on these checks, because it takes the correspondent and document type from the first
 * installment.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Validators;

public class SettleInstallmentValidator : AbstractValidator<SettleInstallmentCommand>
{
    public SettleInstallmentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // NotEmpty fails on both null and empty collections.
        RuleFor(c => c.DebitAccArticleCodes).NotEmpty()
            .WithMessage(translate.GetValue("لیست کد آرتیکل بدهکار حسابداری وارد نشده است"));
        RuleFor(c => c.Items).NotEmpty()
            .WithMessage(translate.GetValue("لیست تسویه وارد نشده است"));

        // The whole-command rule loads the installments the same way the handler does, by
        // comma-joining the debit article codes.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var installments = await unitOfWork.InvoiceRepository.GetAllInstallmentsAsync(selectionCriteria: command.DebitAccArticleCodes.Join(","));
            if (installments.Result.Any().Not())
            {
                context.AddFailure(translate.GetValue("هیچ قسطی متناظر با کد آرتیکل بدهکار حسابداری پیدا نشد"));
            }

            // For example, installments for correspondents 7 and 9 give a distinct count of 2 and
            // add a failure.
            if (installments.Result.Select(x => x.CorrespondentCode).Distinct().Count() > 1)
            {
                context.AddFailure(translate.CustomerMoreThanOne);
            }
            // A mix of document types adds the same CustomerMoreThanOne message as a mix of
            // correspondents.
            if (installments.Result.Select(x => x.DocumentTypeCode).Distinct().Count() > 1)
            {
                context.AddFailure(translate.CustomerMoreThanOne);
            }

        });
    }
}
