/*
 * Validates CreateScaleCommand by including every ScaleValidator field rule. Creation adds no rule
 * of its own, so no code is checked.
 */
using FluentValidation;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Validators;
public class CreateScaleValidator : AbstractValidator<CreateScaleCommand>
{
    public CreateScaleValidator(ITranslate translate)
    {
        Include(new ScaleValidator(translate));
    }
}
