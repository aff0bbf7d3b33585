/*
 * Validates a tax-rate update command: its Code must be greater than zero, and all the shared
 * TaxRateValidator rules for the year-months and the summary then apply to the same command.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators
{
    public class UpdateTaxRateValidator : AbstractValidator<UpdateTaxRateCommand>
    {
        public UpdateTaxRateValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code)
                .GreaterThan(0).WithMessage(translate.GetValue("کد ضرایب مالیات وارد نشده"));

            Include(new TaxRateValidator(translate));
        }
    }
}
