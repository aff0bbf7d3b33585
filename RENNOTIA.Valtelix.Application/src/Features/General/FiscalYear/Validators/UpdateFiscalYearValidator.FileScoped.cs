/*
 * Validates UpdateFiscalYearCommand by first requiring the year's code to exist, then applying
 * every FiscalYearValidator rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Validators;
public class UpdateFiscalYearValidator : AbstractValidator<UpdateFiscalYearCommand>
{
    public UpdateFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Checks the whole command asynchronously against the repository. An unknown Code adds a
        // translated failure instead of throwing.
        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {
            var exists = await unitOfWork.FiscalYearRepository.IsEntityExistsAsync(c.Code);
            if (!exists)
            { context.AddFailure(translate.GetValue("کد سال مالی وجود ندارد")); }
        });
        // The shared rules run alongside the existence check, so both sets of failures can be
        // reported together.
        Include(new FiscalYearValidator(unitOfWorkContext, translate));
    }
}
