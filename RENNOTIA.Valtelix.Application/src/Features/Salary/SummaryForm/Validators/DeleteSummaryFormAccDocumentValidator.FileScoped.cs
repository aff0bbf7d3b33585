/*
 * Guards removal of a summary form's accounting document. The code must be positive, and the
 * repository must report a document number for it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;

public class DeleteSummaryFormAccDocumentValidator : AbstractValidator<DeleteSummaryFormAccDocumentCommand>
{
    public DeleteSummaryFormAccDocumentValidator(
        IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد صورتخلاصه وارد نشده"));

        // This rule is separate from the Code rule, so the repository lookup still runs when Code
        // is zero or negative.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            long lastCode = await unitOfWork.SummaryFormRepository.GetAccDocumentNumberAsync(command.Code);
            // A document number of zero means no accounting document exists to remove. Any nonzero
            // value passes.
            if (lastCode == 0)
                context.AddFailure(translate.GetValue("برای این صورتخلاصه سند حسابداری صادر نشده"));
        });
    }
}
