/*
 * Rejects creating a fiscal year whose Code is already registered by checking the fiscal-year
 * repository asynchronously. It then adds the rules of FiscalYearValidator, so create commands
 * also pass the shared fiscal-year checks.
 */
using System;
using FluentValidation;
using FluentValidation.Validators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using Microsoft.Extensions.DependencyInjection;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Validators
{
    public class CreateFiscalYearValidator : AbstractValidator<CreateFiscalYearCommand>
    {
        public CreateFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // The unit of work is fetched once here and captured by the rule, so every validation
            // run by this instance uses that same unit of work.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                if (await unitOfWork.FiscalYearRepository
                   .IsEntityExistsAsync(c.Code))
                {
                    context.AddFailure(translate.TheCodeEnteredForFiscalYearIsDuplicate_CodeAlreadyRegistered);
                }
            });
            Include(new FiscalYearValidator(unitOfWorkContext, translate));
        }
    }
}
