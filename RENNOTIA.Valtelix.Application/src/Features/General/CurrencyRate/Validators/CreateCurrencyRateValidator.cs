/*
 * Validates currency rate input through one shared rule set. The create validator adds no rules of
 * its own and includes CurrencyRateValidator, which requires a non-empty currency type code, a
 * non-empty rate and a from date, each failing with a translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Validators;

public class CreateCurrencyRateValidator : AbstractValidator<CreateCurrencyRateCommand>
{
    public CreateCurrencyRateValidator(ITranslate translate)
    {
        Include(new CurrencyRateValidator(translate));
    }
}

public class CurrencyRateValidator : AbstractValidator<CurrencyRateParamDto>
{
    public CurrencyRateValidator(ITranslate translate)
    {
        RuleFor(c => c.CurrencyTypeCode)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد ارز وارد نشده است"));

        RuleFor(c => c.Rate)
            .NotEmpty()
            .WithMessage(translate.GetValue("نرخ ارز وارد نشده است"));

        // An unset DateTime equals MinValue, so a from date that the caller left out fails this
        // rule.
        RuleFor(c => c.FromDate)
            .GreaterThan(DateTime.MinValue)
            .WithMessage(translate.GetValue("تاریخ وارد نشده است"));
    }
}
