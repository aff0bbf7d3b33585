/*
 * Validates an edit of a production card: the registration date must stay inside the current
 * fiscal year from the login token, and the quantity must be present.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

#region
/// <summary>
/// Validation در مورد اعتبار داده های پارامتر های ویرایش کارت تولید
/// </summary>
public class UpdateOrderValidator : AbstractValidator<UpdateOrderCommand>
{
    public UpdateOrderValidator(ITokenHelper tokenHelper, ITranslate translate)
    {
        // The year bounds are taken when the validator is constructed, with time stripped. Both
        // ends are allowed, and each bound has its own copy of the same message.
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
