/*
 * Allows deleting a summary form only when its code is positive and the repository reports no
 * accounting document number for it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;

public class DeleteSummaryFormValidator : AbstractValidator<DeleteSummaryFormCommand>
{
    public DeleteSummaryFormValidator(
        IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Cascade(CascadeMode.Stop) runs the lookup only after GreaterThan(0) passes, so a code of
        // 0 yields just the missing-code message and never reaches the repository.
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("کد صورت خلاصه وارد نشده است"))
            .CustomAsync(async (code, context, token) =>
            {
                long lastCode = await unitOfWork.SummaryFormRepository.GetAccDocumentNumberAsync(code);
                // Any positive document number blocks deletion, while zero passes.
                if (lastCode > 0)
                    context.AddFailure(translate.GetValue("برای این صورتخلاصه سند حسابداری صادر شده. امکان حذف وجود ندارد"));
            });
    }
}
