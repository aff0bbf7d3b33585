/*
 * Checks a settlement request before it runs. Two rules require the code list and the item list to
 * be non-empty. An async rule on the whole command then looks up the installments for the
 * comma-joined codes. It adds a failure if none are found, or if they span more than one
 * correspondent or more than one document type. The unit of work is taken once in the constructor
 * and captured by the async rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Validators;

public class SettleInstallmentValidator : AbstractValidator<SettleInstallmentCommand>
{
    public SettleInstallmentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.DebitAccArticleCodes).NotEmpty().WithMessage(translate.GetValue("لیست کد آرتیکل بدهکار حسابداری وارد نشده است"));
        RuleFor(c => c.Items).NotEmpty().WithMessage(translate.GetValue("لیست تسویه وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            //پیدا کردن لیست اقساط گذشته جهت تسویه
            var installmentResult = await unitOfWork.InvoiceRepository.GetAllInstallmentsAsync(null, null,
                null, null, null, command.DebitAccArticleCodes.Join(","));

            // When nothing is found, both distinct counts are zero, so only this failure is added.
            if (installmentResult.Result.Any().Not())
            {
                context.AddFailure(translate.GetValue("هیچ قسطی متناظر با کد آرتیکل بدهکار حسابداری پیدا نشد"));
            }

            // For example, codes matching installments of correspondents 5 and 7 give a count of 2
            // and fail.
            if (installmentResult.Result.Select(x => x.CorrespondentCode).Distinct().Count() > 1)
            {
                context.AddFailure(translate.CustomerMoreThanOne);
            }

            if (installmentResult.Result.Select(x => x.DocumentTypeCode).Distinct().Count() > 1)
            {
                // Adds the same translated message as the correspondent check above.
                context.AddFailure(translate.CustomerMoreThanOne);
            }
        });
    }
}
