/*
 * Rejects a currency rate delete request unless its Code is greater than zero, so a zero or
 * negative code fails with a translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Validators;

public class DeleteCurrencyRateValidator : AbstractValidator<DeleteCurrencyRateCommand>
{
    public DeleteCurrencyRateValidator(ITranslate translate)
    {
        RuleFor(c => c.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد نرخ ارز وارد نشده است"));
    }
}
