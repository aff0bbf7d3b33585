/*
 * Validates a tax-rate create command by pulling in every rule of TaxRateValidator, so a create
 * request gets the same year-month, month and summary checks as any other TaxRateParamDto.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators;

public class CreateTaxRateValidator : AbstractValidator<CreateTaxRateCommand>
{
    public CreateTaxRateValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        Include(new TaxRateValidator(translate));
    }
}
