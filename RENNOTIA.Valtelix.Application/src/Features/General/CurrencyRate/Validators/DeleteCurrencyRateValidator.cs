/*
 * Rejects a delete currency rate command unless Code is greater than zero. Zero, the value of an
 * unset Code, is therefore reported as a missing rate code.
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
