/*
 * Rejects a tax-rate delete command unless its Code is greater than zero, so a default Code of 0
 * fails with a translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators
{
    public class DeleteTaxRateValidator : AbstractValidator<DeleteTaxRateCommand>
    {
        public DeleteTaxRateValidator(ITranslate translate)
        {
            RuleFor(c => c.Code)
                .GreaterThan(0).WithMessage(translate.GetValue("کد ضرایب مالیات وارد نشده"));
        }
    }
}
