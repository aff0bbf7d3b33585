/*
 * Validates reserve-ordering header update commands. It includes the shared header rules, which
 * normalise and check the from and to hours and reject event dates before today.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class UpdateReserveOrderingHeaderValidator : AbstractValidator<UpdateReserveOrderingHeaderCommand>
    {
        public UpdateReserveOrderingHeaderValidator(IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The included rules also rewrite underscores in the command's hour strings to zeros,
            // so the update handler receives the normalised values.
            Include(new ReserveOrderingHeaderValidator( translate));

            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
            });
        }
    }
}
