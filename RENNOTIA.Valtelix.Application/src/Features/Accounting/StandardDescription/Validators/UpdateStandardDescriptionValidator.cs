/*
 * Validates an update-standard-description command: it first requires a Code, then applies the
 * shared Summary rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators
{
    public class UpdateStandardDescriptionValidator : AbstractValidator<UpdateStandardDescriptionCommand>
    {
        public UpdateStandardDescriptionValidator(ITranslate translate)
        {

            // NotEmpty rejects a Code that is null or equal to its type's default, which is a
            // looser check than the delete validator's GreaterThan(0).
            RuleFor(c => c.Code).NotEmpty().WithMessage(translate.DescriptionCodeIncorrect);
            // The shared rules run after the Code rule, so both kinds of failure can be reported
            // together.
            Include(new StandardDescriptionValidator(translate));


        }
    }
}
