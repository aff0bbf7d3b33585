/*
 * Validates CreateSettlementTypeCommand by including SettlementTypeCommandValidator. The optional
 * Code gets no rule, so null or any number passes.
 */
using FluentValidation;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
public sealed class CreateSettlementTypeCommandValidator : AbstractValidator<CreateSettlementTypeCommand>
{
    public CreateSettlementTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new SettlementTypeCommandValidator(unitOfWorkContext, translate));
    }
}
