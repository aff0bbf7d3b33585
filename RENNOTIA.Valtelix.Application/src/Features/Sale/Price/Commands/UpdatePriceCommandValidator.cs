/*
 * Rejects a price-list update whose list is missing or has no rows.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;

#region --- Request Validator ---
internal sealed class UpdatePriceCommandValidator : AbstractValidator<UpdatePriceListCommand>
{
    public UpdatePriceCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // NotEmpty on an IEnumerable fails both when it is null and when it yields no items.
        RuleFor(c => c.PriceList)
            .NotEmpty()
            .WithMessage(translate.EnterPriceList);

    }
}
#endregion
