/*
 * FluentValidation rules for the update standard-description command: it needs a code as well as
 * the shared parameter rules.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators;

public class UpdateStandardDescriptionValidator : AbstractValidator<UpdateStandardDescriptionCommand>
{
    public UpdateStandardDescriptionValidator(ITranslate translate)
    {
        // NotEmpty rejects null and the default value of Code's type, so a numeric code of 0
        // fails.
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.DescriptionCodeIncorrect);
        // The shared Summary rule runs after the Code rule, so both messages can be reported
        // together.
        Include(new StandardDescriptionValidator(translate));
    }
}
