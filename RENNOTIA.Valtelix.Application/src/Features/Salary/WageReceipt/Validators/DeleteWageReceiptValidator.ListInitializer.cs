/*
 * Validates the deletion of a wage receipt by code. A code at or below zero fails with a message
 * and, through CascadeMode.Stop, skips the async check. Otherwise the check looks for a linked
 * summary document and for the receipt itself.
 */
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

        RuleFor(c => c.Code).Cascade(CascadeMode.Stop)
            .GreaterThan(0).WithMessage(translate.GetValue("کد فیش حقوق وارد نشده است"))
            .CustomAsync(async (code, context, token) =>
            {
                var linkedReceiptExists  = await unitOfWork.SummaryFormRepository.HasLinkWageReceiptAsync(code);
                // No return follows this failure, so a missing receipt can be reported in the same
                // result as the link failure.
                if (linkedReceiptExists)
                {
                    context.AddFailure(string.Format(translate.GetValue("برای فیش کد {0} سند خلاصه صادر شده است"), code));
                }

                // The lite-list lookup takes a list, so the single code is wrapped in a
                // one-element list and only the first match is kept.
                var wageReceipt = (await unitOfWork.WageReceiptRepository.GetLiteListAsync(new List<long> { code })).FirstOrDefault();
                if (wageReceipt is null)
                {
                    context.AddFailure(string.Format(translate.GetValue("فیش حقوق کد {0} وجود ندارد"), code));
                }
            });
    }
}
