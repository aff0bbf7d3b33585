/*
 * Validates UpdateReserveOrderingHeaderCommand by including every rule of
 * ReserveOrderingHeaderValidator, built with the translation service. The update command must
 * therefore pass the same header checks. It also registers an async custom rule over the whole
 * command.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering.Validators;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators.Fluents;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class UpdateReserveOrderingHeaderValidator : AbstractValidator<UpdateReserveOrderingHeaderCommand>
    {
        public UpdateReserveOrderingHeaderValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
        {
            unitOfWorkContext.GetUnitOfWork();

            Include(new ReserveOrderingHeaderValidator
                (translate));

            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {


            });
        }



    }
}
