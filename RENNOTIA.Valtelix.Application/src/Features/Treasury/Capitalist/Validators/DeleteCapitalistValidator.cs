/*
 * Validates a Capitalist delete request. The code must be non-zero, and only then is the
 * capital-document repository asked whether any document is linked to it; a linked document blocks
 * the delete.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Validators;
public class DeleteCapitalistValidator : AbstractValidator<DeleteCapitalistCommand>
{
    public DeleteCapitalistValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once, when the validator is built, and captured by the async
        // rule below.
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد تنخواه دار وارد نشده است"))
            .DependentRules(
                () =>
                {
                    // DependentRules runs this check only when NotEmpty has passed. For code 0 the
                    // user sees only the missing-code message. For code 15 with a linked document,
                    // the failure text is produced with 15 in place of {0}.
                    RuleFor(c => c.Code)
                    .CustomAsync(
                        async (code, context, token) =>
                        {
                            if (await unitOfWork.CapitalDocumentRepository.HasLinkCapitalistAsync(code))
                            {
                                context.AddFailure(string.Format(translate.GetValue("کد تنخواه دار شماره {0} در سیستم دارای سند است امکان حذف وجود ندارد"), code));
                            }
                        });
                });
    }
}
