/*
 * Validates a CreateCashDeskCommand by pulling in every shared cash-desk rule and adding an
 * optional detail account check.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Validators;

public class CreateCashDeskValidator : AbstractValidator<CreateCashDeskCommand>
{
	public CreateCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	{
		var unitOfWork = unitOfWorkContext.GetUnitOfWork();

		// Include runs every CashDeskValidator rule on this command, built with the same
		// translator and unit-of-work context.
		Include(new CashDeskValidator(unitOfWorkContext, translate));

		// When DetailAccountCode is absent the rule is skipped and the field passes, so only a
		// supplied code is looked up in the repository.
		When(c => c.DetailAccountCode.HasValue, () =>
			RuleFor(c => c.DetailAccountCode)
				.CustomAsync(async (detailAccountCode, context, token) =>
				{
					if (TextExtensions.Not(
						    await unitOfWork.DetailAccountRepository.IsEntityExistsAsync(detailAccountCode.GetValueOrDefault())))
					{
						context.AddFailure(translate.GetValue("کد یا شناسه حساب تفصیلی صندوق معتبر نمی باشد"));
					}
				}));
	}
}
