/*
 * Validates a request to return a settled installment by its debit accounting article codes. A
 * plain rule requires the code list to be non-empty. A custom rule then looks up installments by
 * those codes and adds a failure when none match. It adds a second failure when none of the
 * matches has settlement document serials.
 */
using System.Linq;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Validators
{
    public class ReturnSettleInstallmentValidator : AbstractValidator<ReturnSettleInstallmentCommand>
    {
        public ReturnSettleInstallmentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.DebitAccArticleCodes).NotEmpty().WithMessage(translate.GetValue("لیست کد آرتیکل بدهکار حسابداری وارد نشده است"));

            // Validates the whole command, so it runs alongside the NotEmpty rule rather than
            // after it. When no installment matches, both failures are reported, because the
            // settled-only filter over an empty result is also empty.
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var debitAccArticleCodesString = command.DebitAccArticleCodes.Join(",");
                // Only the article-code filter is set. Every other filter is null and the last
                // argument is 0.
                var installments =
                    await unitOfWork.InvoiceRepository.GetAllInstallmentsAsync(null, null, null, null, null, debitAccArticleCodesString, null, null, 0);

                if (installments.Result.Any().Not())
                    context.AddFailure(translate.GetValue("هیچ قسطی متناظر با کد آرتیکل بدهکار حسابداری پیدا نشد"));

                if (installments.Result.Where(x => x.SettlementTrsDocumentSerials.IsNotEmpty()).Any().Not())
                    context.AddFailure(translate.GetValue("هیچ قسط تسویه شده ای متناظر با کد آرتیکل بدهکار حسابداری پیدا نشد"));
            });
        }
    }
}
