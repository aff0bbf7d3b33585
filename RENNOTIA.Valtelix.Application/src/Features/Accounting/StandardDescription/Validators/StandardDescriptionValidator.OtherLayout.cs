/*
 * Holds the description rule shared by the create and update validators: Summary must be filled
 * in.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators
{
    public class StandardDescriptionValidator : AbstractValidator<StandardDescriptionParamDto>
    {
        public StandardDescriptionValidator(ITranslate translate)
        {
            // NotEmpty rejects a null string, an empty string and one made only of whitespace.
            RuleFor(c => c.Summary).NotEmpty().WithMessage(translate.PleaseEnterDescription);

        }
    }
}
