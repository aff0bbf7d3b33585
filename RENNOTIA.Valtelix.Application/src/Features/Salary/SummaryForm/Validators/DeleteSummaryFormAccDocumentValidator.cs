/*
 * Checks a request to delete a summary form's accounting document. Code must be positive, and the
 * repository must report a nonzero document number for that code. The two rules are independent,
 * so a Code of 0 gives the missing-code message and still queries the repository.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators
{
    public class DeleteSummaryFormAccDocumentValidator : AbstractValidator<DeleteSummaryFormAccDocumentCommand>
    {
        public DeleteSummaryFormAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد صورتخلاصه وارد نشده"));
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // A document number of zero means no accounting document has been issued, so there
                // is nothing to delete and the request fails.
                if (await unitOfWork.SummaryFormRepository.GetAccDocumentNumberAsync(command.Code) == 0)
                {
                    context.AddFailure(translate.GetValue("برای این صورتخلاصه سند حسابداری صادر نشده"));
                }
            });
        }
    }
}
