/*
 * Validates a create-modifier command by including every rule of ModifierValidator, built with the
 * same translator, and adds no rules of its own.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Validators;

public class CreateModifierValidator : AbstractValidator<CreateModifierCommand>
{
    public CreateModifierValidator(ITranslate translate)
    {
        Include(new ModifierValidator(translate));
    }
}
