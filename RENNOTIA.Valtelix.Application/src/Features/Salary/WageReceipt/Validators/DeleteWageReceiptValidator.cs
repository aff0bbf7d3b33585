/*
 * Validates a DeleteWageReceiptCommand. The code must be positive. An async check then reports one
 * failure if a summary form links to the receipt and another if no receipt with that code is
 * found.
 */
using System;
using System.Linq;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Validators;

public class DeleteWageReceiptValidator : AbstractValidator<DeleteWageReceiptCommand>
{
    public DeleteWageReceiptValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();


        // CascadeMode.Stop keeps the async lookups from running for a zero or negative code. The
        // two checks inside do not return early, so one request can collect both failures.
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0)
            .WithMessage(translate.GetValue("کد فیش حقوق وارد نشده است"))
            .CustomAsync(async (code, context, token) =>
            {
                var countSummaryWageReceiptLink=await unitOfWork.SummaryFormRepository.HasLinkWageReceiptAsync(code);
                if (countSummaryWageReceiptLink)
                {
                    context.AddFailure(string.Format(translate.GetValue("برای فیش کد {0} سند خلاصه صادر شده است"), code));
                }

                // The code is looked up through the list method as a one-element collection, and
                // FirstOrDefault yields null when nothing matches.
                var wageReceipt = (await unitOfWork.WageReceiptRepository.GetLiteListAsync([code])).FirstOrDefault();
                if (wageReceipt==null)
                {
                    context.AddFailure(string.Format(translate.GetValue("فیش حقوق کد {0} وجود ندارد"), code));
                }


            });
    }
}
