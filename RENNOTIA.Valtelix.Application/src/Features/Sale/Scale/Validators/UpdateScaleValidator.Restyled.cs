/*
 * Validates scale updates by requiring a positive Code, then including the same ScaleValidator
 * field rules that creation uses.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Validators
{
    using Commands;
    using Contracts.IHelpers;
    using FluentValidation;

    public class UpdateScaleValidator : AbstractValidator<UpdateScaleCommand>
    {
        public UpdateScaleValidator(ITranslate translate)
        {
            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد ترازو وارد نشده است"));
            Include(new ScaleValidator(translate));
        }
    }
}
