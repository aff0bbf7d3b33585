/*
 * Validates summary form updates. Code must be positive, the repository must report no accounting
 * document for it, and the shared SummaryFormValidator field rules must pass. These rule groups
 * run independently, so all failures are reported together.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators
{
    public class UpdateSummaryFormValidator : AbstractValidator<UpdateSummaryFormCommand>
    {
        public UpdateSummaryFormValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد صورتخلاصه وارد نشده"));
            // This rule runs even for a non-positive Code. Any document number above zero rejects
            // the edit, because issuing the document locks the form.
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                if (await unitOfWork.SummaryFormRepository.GetAccDocumentNumberAsync(command.Code) > 0)
                {
                    context.AddFailure(translate.GetValue("برای این صورتخلاصه سند حسابداری صادر شده. امکان ویرایش وجود ندارد"));
                }
            });

            Include(new SummaryFormValidator(unitOfWorkContext, translate));
        }
    }
}
