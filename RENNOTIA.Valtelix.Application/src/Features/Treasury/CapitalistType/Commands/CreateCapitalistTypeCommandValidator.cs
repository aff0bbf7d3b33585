/*
 * Validates a create-type request by applying the shared CapitalistTypeCommandValidator rules,
 * which fit because the command derives from CapitalistTypeParamDto.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

public sealed class CreateCapitalistTypeCommandValidator : AbstractValidator<CreateCapitalistTypeCommand>
{
    public CreateCapitalistTypeCommandValidator(ITranslate translate)
    {
        Include(new CapitalistTypeCommandValidator(translate));
    }
}
