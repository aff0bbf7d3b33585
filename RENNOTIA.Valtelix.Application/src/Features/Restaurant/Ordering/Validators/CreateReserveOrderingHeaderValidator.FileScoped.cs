/*
 * Validates a reserve-ordering header creation command by reusing the reserve header rules for
 * hour formats and event date, with no rules of its own.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

public class CreateReserveOrderingHeaderValidator : AbstractValidator<CreateReserveOrderingHeaderCommand>
{
    public CreateReserveOrderingHeaderValidator(ITranslate translate)
    {
        Include(new ReserveOrderingHeaderValidator(translate));
    }
}
