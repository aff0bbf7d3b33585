/*
 * Validates an update-wage-ruling command with the same shared WageRulingValidator rules used on
 * create, and adds no update-specific checks.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Validators;

public class UpdateWageRulingValidator : AbstractValidator<UpdateWageRulingCommand>
{
    public UpdateWageRulingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Include compiles only because the command type is assignable to the model that the
        // shared validator checks.
        Include(new WageRulingValidator(unitOfWorkContext, translate));
    }
}
