/*
 * Validates a treaty-row edit command by including every rule of TreatyRowValidator, passing along
 * the unit-of-work context and translator, so update and create share one rule set.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Validators;

public class UpdateTreatyRowValidator : AbstractValidator<UpdateTreatyRowCommand>
{
    public UpdateTreatyRowValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        Include(new TreatyRowValidator(unitOfWorkContext, translate));
    }
}
