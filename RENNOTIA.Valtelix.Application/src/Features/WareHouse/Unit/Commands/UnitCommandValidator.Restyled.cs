/*
 * Holds the field rules shared by unit commands: Name must be non-empty and at most 200
 * characters, and Summary at most 400.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;

internal sealed class UnitCommandValidator : AbstractValidator<UnitCommandDto>
{
	public UnitCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	{
		RuleFor(c => c.Name).NotEmpty()
			.WithMessage(translate.GetValue("نام واحد درست وارد نشده است"))
			.MaximumLength(200)
			.WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام واحد بیش از حد مجاز است"));

		// Summary is never required. FluentValidation's MaximumLength passes a null value, so only
		// overlong text fails.
		RuleFor(c => c.Summary).MaximumLength(400)
			.WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیشتر از حد مجاز است"));
	}
}
