/*
 * Validates a request that creates a production card from a base: the registration date must lie
 * in the current fiscal year from the login token, and a quantity must be given.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

#region
/// <summary>
/// Validator جهت بررسی اعتبار درخواست جدید کارت تولید
/// </summary>
public class CreateOrderByBaseValidator : AbstractValidator<CreateOrderByBaseCommand>
{
    public CreateOrderByBaseValidator(ITokenHelper tokenHelper, ITranslate translate)
    {
        // Both bounds are read once when the validator is built, cut to their date part and
        // compared inclusively; .Value throws if either is null.
        RuleFor(c => c.RegDate).
            GreaterThanOrEqualTo(tokenHelper.LoginInfo.StartSalMali!.Value.Date).
            WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد")).
            LessThanOrEqualTo(tokenHelper.LoginInfo.EndSalMali!.Value.Date).
            WithMessage(translate.GetValue("تاریخ ثبت باید در محدوده سال مالی جاری باشد"));

        RuleFor(c => c.Qty).
            NotEmpty().
            WithMessage(translate.GetValue("مقدار وارد نشده"));

    }
}
#endregion
