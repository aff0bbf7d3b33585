/*
 * Rejects a tax-rate delete command whose Code is zero or negative, reporting a translated
 * message; no other field of the command is checked.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators;

public class DeleteTaxRateValidator : AbstractValidator<DeleteTaxRateCommand>
{
    public DeleteTaxRateValidator(ITranslate translate)
    {
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد ضرایب مالیات وارد نشده"));
    }
}
