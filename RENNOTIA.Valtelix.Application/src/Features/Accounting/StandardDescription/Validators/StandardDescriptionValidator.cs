/*
 * Shared FluentValidation rules for standard-description parameters, included by both the create
 * and update validators.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators;

public class StandardDescriptionValidator : AbstractValidator<StandardDescriptionParamDto>
{
    public StandardDescriptionValidator(ITranslate translate)
    {
        // For strings, NotEmpty rejects null, the empty string and whitespace-only text.
        RuleFor(c => c.Summary).NotEmpty().WithMessage(translate.PleaseEnterDescription);
    }
}
