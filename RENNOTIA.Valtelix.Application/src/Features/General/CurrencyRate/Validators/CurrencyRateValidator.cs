/*
 * Holds the field rules shared by the create and update currency rate validators. Each failure
 * message is looked up through the translation helper once, when the validator is built.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Validators;

public class CurrencyRateValidator : AbstractValidator<CurrencyRateParamDto>
{
    public CurrencyRateValidator(ITranslate translate)
    {
        RuleFor(c => c.CurrencyTypeCode)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد ارز وارد نشده است"));

        // NotEmpty treats the type's default as empty, so a rate of zero fails as missing.
        RuleFor(c => c.Rate)
            .NotEmpty()
            .WithMessage(translate.GetValue("نرخ ارز وارد نشده است"));

        // A date left at DateTime.MinValue, the default DateTime value, fails this rule.
        RuleFor(c => c.FromDate)
            .GreaterThan(DateTime.MinValue)
            .WithMessage(translate.GetValue("تاریخ وارد نشده است"));
    }
}
