/*
 * Validates an update. The code must already exist, and all FiscalYearValidator rules then apply
 * through Include.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using FluentValidation;
using System;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Validators
{
    public class UpdateFiscalYearValidator : AbstractValidator<UpdateFiscalYearCommand>
    {
        public UpdateFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // The unit of work is fetched once, when the validator is built, and is reused by each
            // run of the async rule.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                if (!await unitOfWork.FiscalYearRepository.IsEntityExistsAsync(c.Code))
                {
                    context.AddFailure(translate.GetValue("کد سال مالی وجود ندارد"));
                }
            });

            // The included rules run even when the existence check fails, so an unknown code can
            // report several failures.
            Include(new FiscalYearValidator(unitOfWorkContext, translate));
        }
    }
}
