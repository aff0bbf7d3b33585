/*
 * Validates an update command with its own checks: a non-empty code, unique detail names and
 * per-detail rules. Include adds every rule from ModifierValidator, which compiles only because
 * UpdateModifierCommand is a ModifierParamDto.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Validators
{
	public class UpdateModifierValidator : AbstractValidator<UpdateModifierCommand>
	{
		public UpdateModifierValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
		{
			IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

			// NotEmpty also rejects a default value, so a zero code fails if Code is numeric.
			RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد سفارشی ساز وارد نشده است"));

			RuleFor(s => s).Custom((command, context) =>
			{
				// Groups details by Name and fails if any group has more than one member. With
				// names Small, Large, Small, the Small group has two, so the update is rejected. A
				// null Details list skips this check.
				if (command.Details != null && command.Details.GroupBy(n => n.Name).Where(n => n.Count() > 1).Select(g => g.Key).ToList().Any())
				{
					context.AddFailure(translate.GetValue("نام تکراری در سفارشی ساز ها مجاز نمی باشد."));
				}
			});

			RuleForEach(x => x.Details).SetValidator(new ModifierDetailParamDtoValidator());

			Include(new ModifierValidator(translate));
		}
	}

	public class ModifierDetailParamDtoValidator : AbstractValidator<ModifierDetailParamDto>
	{
		public ModifierDetailParamDtoValidator()
		{
			RuleFor(x => x.Name).NotEmpty().WithMessage("نام نمی‌ تواند خالی باشد");
			// A price of 0 passes and -1 fails.
			RuleFor(x => x.Price).GreaterThanOrEqualTo(0).WithMessage("مبلغ باید بزرگتر یا مساوی صفر باشد");
		}
	}
}
