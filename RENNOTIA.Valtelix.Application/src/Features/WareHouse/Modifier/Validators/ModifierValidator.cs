/*
 * Holds the field rules shared with other validators through Include. Details must not be empty,
 * Name must be present and at most 50 characters, and Summary must be at most 200 characters.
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
			RuleFor(c => c.Details).NotEmpty()
				.WithMessage(translate.GetValue("جزییات سفارشی ساز وارد نشده است"));
			RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان سفارشی ساز وارد نشده است")).MaximumLength(50)
				.WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان سفارشی ساز بیش از حد مجاز است"));
			// Summary has no NotEmpty rule, so a missing summary passes and only over-long text
			// fails.
			RuleFor(c => c.Summary).MaximumLength(200)
				.WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات سفارشی ساز بیش از حد مجاز است"));
		}

	}
}
