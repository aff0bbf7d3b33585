/*
 * Validates an order update with the same rules as creation. RegDate must lie inclusively within
 * the login's fiscal-year start and end dates, taken at construction. Qty must be non-empty, so
 * null or a default such as 0 fails.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

public class UpdateOrderValidator : AbstractValidator<UpdateOrderCommand>
{
    public UpdateOrderValidator(ITokenHelper tokenHelper, ITranslate translate)
    {
        RuleFor(c => c.RegDate)
            .GreaterThanOrEqualTo(tokenHelper.LoginInfo.StartSalMali!.Value.Date)
            .WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد"))
            .LessThanOrEqualTo(tokenHelper.LoginInfo.EndSalMali!.Value.Date)
            .WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد"));

        RuleFor(c => c.Qty)
            .NotEmpty().WithMessage(translate.GetValue("مقدار وارد نشده"));
    }
}
