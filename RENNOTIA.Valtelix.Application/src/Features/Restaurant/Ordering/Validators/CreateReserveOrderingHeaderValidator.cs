/*
 * Validates reserve-ordering header creation commands by reusing the shared header rules for hour
 * format and event date.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class CreateReserveOrderingHeaderValidator : AbstractValidator<CreateReserveOrderingHeaderCommand>
    {
        public CreateReserveOrderingHeaderValidator(ITranslate translate)
        {
            // There are no creation-specific rules beyond the included ones.
            Include(new ReserveOrderingHeaderValidator(translate));
        }
    }
}
