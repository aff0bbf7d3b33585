/*
 * Checks a currency rate update: the Code must be above zero, and every CurrencyRateValidator rule
 * on the rate fields is applied as well.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Validators;

public class UpdateCurrencyRateValidator : AbstractValidator<UpdateCurrencyRateCommand>
{
    public UpdateCurrencyRateValidator(ITranslate translate)
    {
        RuleFor(c => c.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد نرخ ارز وارد نشده است"));

        Include(new CurrencyRateValidator(translate));
    }
}
