/*
 * Validates a delete request. The code must be non-empty, and only then does an async check run
 * that rejects the delete when the capital-document repository reports a link to this capitalist.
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
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // NotEmpty on a long fails for 0, so a code of 0 gets the missing-code message, and
        // DependentRules then skips the database check.
        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد تنخواه دار وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    var isExistsHaveLink = await unitOfWork.CapitalDocumentRepository.HasLinkCapitalistAsync(code);
                    if (isExistsHaveLink)
                        context.AddFailure(string.Format(translate.GetValue("کد تنخواه دار شماره {0} در سیستم دارای سند است امکان حذف وجود ندارد"), code));
                });
            });
    }
}
