/*
 * Blocks deletion of a summary form once an accounting document has been issued for it. Only Code
 * is checked: first it must be positive, and only then is the repository asked for the form's
 * document number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators
{
    public class DeleteSummaryFormValidator : AbstractValidator<DeleteSummaryFormCommand>
    {
        public DeleteSummaryFormValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // اگر برای صورتخلاصه سند حسابداری صادر شده باشد امکان حذف وجود ندارد

            RuleFor(c => c.Code)
                .Cascade(CascadeMode.Stop)
                .GreaterThan(0).WithMessage(translate.GetValue("کد صورت خلاصه وارد نشده است"))
                .CustomAsync(async (code, context, token) =>
                {
                    if (await unitOfWork.SummaryFormRepository.GetAccDocumentNumberAsync(code) > 0)
                    {
                        context.AddFailure(translate.GetValue("برای این صورتخلاصه سند حسابداری صادر شده. امکان حذف وجود ندارد"));
                    }
                });
        }
    }
}
