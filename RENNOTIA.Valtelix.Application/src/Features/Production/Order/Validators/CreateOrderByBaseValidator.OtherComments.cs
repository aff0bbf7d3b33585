/*
 * Validates a create-by-base order. RegDate must fall inclusively between the dates of the login's
 * fiscal-year start and end, and Qty must be non-empty. The bounds are read once, when the
 * validator is constructed. If either bound is null, reading .Value throws at construction.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

public class CreateOrderByBaseValidator : AbstractValidator<CreateOrderByBaseCommand>
{
    public CreateOrderByBaseValidator(ITokenHelper tokenHelper, ITranslate translate)
    {
        // The bounds are truncated to midnight, so a RegDate that carries a time later than
        // midnight on the last day fails the upper check.
        RuleFor(c => c.RegDate)
            .GreaterThanOrEqualTo(tokenHelper.LoginInfo.StartSalMali!.Value.Date)
            .WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد"))
            .LessThanOrEqualTo(tokenHelper.LoginInfo.EndSalMali!.Value.Date)
            .WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد"));

        RuleFor(c => c.Qty)
            .NotEmpty().WithMessage(translate.GetValue("مقدار وارد نشده"));
    }
}
