/*
 * Validates a currency rate update by requiring a positive Code and also applying the shared
 * currency rate rules. The two rule sets run independently, so a missing code and a missing rate
 * can be reported together.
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
