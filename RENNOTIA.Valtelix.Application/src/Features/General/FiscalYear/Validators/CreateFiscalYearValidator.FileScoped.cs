/*
 * Checks a fiscal-year create command in two steps. First, an async rule asks the fiscal year
 * repository whether the command's code already exists, and adds the duplicate-code failure if it
 * does. Then the shared FiscalYearValidator rules are included, so a create must also pass every
 * general fiscal-year check.
 */
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Validators;

#region CreateFiscalYearValidator
public class CreateFiscalYearValidator : AbstractValidator<CreateFiscalYearCommand>
{
    public CreateFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is resolved once, when the validator is built, and the async rule below
        // captures it.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {
            if (await unitOfWork.FiscalYearRepository.IsEntityExistsAsync(c.Code))
                context.AddFailure(translate.TheCodeEnteredForFiscalYearIsDuplicate_CodeAlreadyRegistered);
        });

        Include(new FiscalYearValidator(unitOfWorkContext, translate));
    }
}
#endregion
