/*
 * Validates a summary form update with three checks. The code must be positive, and forms that
 * already have an accounting document number are refused. The shared SummaryFormValidator field
 * rules also apply.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;

public class UpdateSummaryFormValidator : AbstractValidator<UpdateSummaryFormCommand>
{
    public UpdateSummaryFormValidator(
        IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد صورتخلاصه وارد نشده"));

        // This rule is separate from the Code rule, so the document lookup runs even when Code has
        // already failed.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            long lastCode = await unitOfWork.SummaryFormRepository.GetAccDocumentNumberAsync(command.Code);
            // A document number above zero means an accounting document was issued, so editing is
            // refused.
            if (lastCode > 0)
                context.AddFailure(translate.GetValue("برای این صورتخلاصه سند حسابداری صادر شده. امکان ویرایش وجود ندارد"));
        });

        Include(new SummaryFormValidator(unitOfWorkContext, translate));
    }
}
