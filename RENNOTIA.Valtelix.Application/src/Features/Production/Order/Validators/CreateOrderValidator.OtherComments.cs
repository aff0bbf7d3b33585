/*
 * Validates a new production card request: the registration date must lie inside the login's
 * fiscal year, and the quantity must be present.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

#region
/// <summary>
/// Validator جهت بررسی اعتبار درخواست جدید کارت تولید
/// </summary>
public class CreateOrderValidator : AbstractValidator<CreateOrderCommand>
{
    public CreateOrderValidator(ITokenHelper tokenHelper, ITranslate translate)
    {
        RuleFor(c => c.RegDate).
            GreaterThanOrEqualTo(tokenHelper.LoginInfo.StartSalMali!.Value.Date).
            WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد")).
            LessThanOrEqualTo(tokenHelper.LoginInfo.EndSalMali!.Value.Date).
            WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد"));

        // NotEmpty rejects null and the default value of Qty's type, so a quantity of 0 fails with
        // the same missing-quantity message.
        RuleFor(c => c.Qty).
            NotEmpty().
            WithMessage(translate.GetValue("مقدار وارد نشده"));

    }
}
#endregion
