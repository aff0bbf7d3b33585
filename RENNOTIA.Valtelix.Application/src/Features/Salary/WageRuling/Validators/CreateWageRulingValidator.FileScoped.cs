/*
 * Validates a create-wage-ruling command only by reusing the shared WageRulingValidator, so
 * creation accepts exactly what that validator accepts.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Validators;

public class CreateWageRulingValidator : AbstractValidator<CreateWageRulingCommand>
{
    public CreateWageRulingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Included rules report their failures as part of this validator's own result.
        Include(new WageRulingValidator(unitOfWorkContext, translate));
    }
}
