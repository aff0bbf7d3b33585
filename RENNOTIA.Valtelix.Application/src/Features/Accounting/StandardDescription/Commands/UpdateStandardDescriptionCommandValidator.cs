/*
 * Validates an update of a standard description: first a non-empty Code, then the shared non-empty
 * Summary rule. One validation can therefore report both fields.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

public sealed class UpdateStandardDescriptionCommandValidator : AbstractValidator<UpdateStandardDescriptionCommand>
{
    public UpdateStandardDescriptionCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Code)
            .NotEmpty()
            .WithMessage(translate.DescriptionCodeIncorrect);

        // This is included after the Code rule, so its Summary failure follows any code failure.
        Include(new StandardDescriptionCommandValidator(translate));

    }
}
