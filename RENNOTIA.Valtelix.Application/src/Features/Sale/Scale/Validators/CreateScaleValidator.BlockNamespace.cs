/*
 * Validates scale creation only by including ScaleValidator, so every rule for new scales lives in
 * that shared ScaleCommandDto validator.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Validators
{
    using Commands;
    using Contracts.IHelpers;
    using FluentValidation;

    public class CreateScaleValidator : AbstractValidator<CreateScaleCommand>
    {
        public CreateScaleValidator(ITranslate translate)
        {
            Include(new ScaleValidator(translate));
        }
    }
}
