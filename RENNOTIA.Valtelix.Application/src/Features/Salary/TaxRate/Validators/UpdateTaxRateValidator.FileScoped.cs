/*
 * Checks that an update names a tax rate with a positive Code, then applies TaxRateValidator's
 * rules to the inherited fields.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators;

public class UpdateTaxRateValidator : AbstractValidator<UpdateTaxRateCommand>
{
    public UpdateTaxRateValidator(
        IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد ضرایب مالیات وارد نشده"));

        // TaxRateValidator is built with the translator only, while the summary form validators
        // also receive the unit of work context.
        Include(new TaxRateValidator(translate));
    }
}
