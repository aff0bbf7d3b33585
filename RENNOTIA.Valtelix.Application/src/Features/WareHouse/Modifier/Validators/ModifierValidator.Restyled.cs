/*
 * Declares the shared field rules for modifier input: Details is required, Name is required and at
 * most 50 characters, and Summary is optional and at most 200.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Validators
{
    public class ModifierValidator : AbstractValidator<ModifierParamDto>
    {

        public ModifierValidator(ITranslate translate)
        {

            // Each message is translated once, when the validator is built, not on every
            // validation.
            RuleFor(c => c.Details).NotEmpty().WithMessage(translate.GetValue("جزییات سفارشی ساز وارد نشده است"));
            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان سفارشی ساز وارد نشده است"))
                .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان سفارشی ساز بیش از حد مجاز است"));
            RuleFor(c => c.Summary).MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات سفارشی ساز بیش از حد مجاز است"));
        }
    }
}
