/*
 * Validates the create-modifier command by pulling in all rules of ModifierValidator, passing
 * along the translator those rules use for their messages.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Validators
{
    public class CreateModifierValidator : AbstractValidator<CreateModifierCommand>
    {

        public CreateModifierValidator(ITranslate translate)
        {
            Include(new ModifierValidator(translate));
        }
    }
}
