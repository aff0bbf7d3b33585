/*
 * Validates a treaty-row create command by including every rule of TreatyRowValidator, passing
 * along the unit-of-work context and translator, so create and update share one rule set.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Validators;

public class CreateTreatyRowValidator : AbstractValidator<CreateTreatyRowCommand>
{
    public CreateTreatyRowValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new TreatyRowValidator(unitOfWorkContext, translate));
    }
}
