/*
 * Validates a new order. RegDate must lie inclusively within the login's fiscal-year dates, which
 * are read at construction and throw if null. Qty fails NotEmpty when null or equal to its type's
 * default, such as 0.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

public class CreateOrderValidator : AbstractValidator<CreateOrderCommand>
{
    public CreateOrderValidator(ITokenHelper tokenHelper, ITranslate translate)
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
