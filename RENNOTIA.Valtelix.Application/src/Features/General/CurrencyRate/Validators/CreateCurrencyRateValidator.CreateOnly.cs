/*
 * Validates the create command only by including the shared currency rate rules for currency code,
 * rate and date. This compiles because the command derives from CurrencyRateParamDto. Unlike the
 * update validator, it adds no Code rule.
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
