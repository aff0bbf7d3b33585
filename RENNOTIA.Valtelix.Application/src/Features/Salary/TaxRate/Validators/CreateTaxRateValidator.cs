/*
 * Validates a tax-rate create command by including every rule of the shared TaxRateValidator and
 * adding no rule of its own.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators
{
    public class CreateTaxRateValidator : AbstractValidator<CreateTaxRateCommand>
    {
        public CreateTaxRateValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();


            // Include accepts a validator for TaxRateParamDto here because the command derives
            // from that DTO, so the same rules run against the create command.
            Include(new TaxRateValidator(translate));
        }
    }
}
