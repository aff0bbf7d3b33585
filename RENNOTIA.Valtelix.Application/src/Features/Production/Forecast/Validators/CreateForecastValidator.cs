/*
 * Validates a create-forecast command: RegDate must lie between the logged-in user's StartSalMali
 * and EndSalMali dates, both bounds included, and Qty must be given.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Validators;

public class CreateForecastValidator : AbstractValidator<CreateForecastCommand>
{
    public CreateForecastValidator(ITokenHelper tokenHelper, ITranslate translate)
    {
        // Both bounds are read once, when the validator is built, and .Value throws if the login
        // info lacks either date.
        RuleFor(c => c.RegDate)
            .GreaterThanOrEqualTo(tokenHelper.LoginInfo.StartSalMali.Value.Date)
            .WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد"))
            .LessThanOrEqualTo(tokenHelper.LoginInfo.EndSalMali.Value.Date)
            .WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد"));

        // For a decimal, NotEmpty rejects zero, so a quantity of 0 fails here.
        RuleFor(c => c.Qty).NotEmpty().WithMessage(translate.GetValue("مقدار وارد نشده"));
    }
}
