/*
 * Holds the rules shared by group account validators and included by the create validator: Code
 * must be greater than zero, and Name must be non-empty and at most 255 characters, each with its
 * own translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators;

public class GroupAccountValidator : AbstractValidator<GroupAccountParamDto>
{
    public GroupAccountValidator(ITranslate translate)
    {
        RuleFor(a => a.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("شماره حساب نامعتبر است"));
        RuleFor(a => a.Name).NotEmpty().WithMessage(translate.GetValue("نام حساب وارد نشده است")).MaximumLength(255).
            WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام گروه بیش از حد مجاز است"));
    }
}
