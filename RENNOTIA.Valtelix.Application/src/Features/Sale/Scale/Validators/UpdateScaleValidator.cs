/*
 * Validates UpdateScaleCommand: Code must be above zero, then every ScaleValidator field rule
 * applies as it does for creation.
 */
using FluentValidation;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Validators;
public class UpdateScaleValidator:AbstractValidator<UpdateScaleCommand>
{
    public UpdateScaleValidator(ITranslate translate)
    {
        RuleFor(c=>c.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد ترازو وارد نشده است"));
        Include(new ScaleValidator(translate));
    }
}
