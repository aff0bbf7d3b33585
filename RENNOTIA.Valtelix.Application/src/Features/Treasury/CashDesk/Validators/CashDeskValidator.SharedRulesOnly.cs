/*
 * Validates the fields shared by cash-desk commands, given as a CashDeskParamDto: a required name
 * capped at 300 characters, two subsidiary account codes that must be positive and then found by
 * the repository, and a user list that is required unless the desk is open to all users.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Validators;

public class CashDeskValidator : AbstractValidator<CashDeskParamDto>
{
	public CashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	{
		// The unit of work is taken once here and captured by the async rules below, so each
		// lookup uses the one obtained when the validator was built.
		var unitOfWork = unitOfWorkContext.GetUnitOfWork();

		RuleFor(c => c.Name)
			.NotEmpty().WithMessage(translate.GetValue("لطفا نام صندوق را وارد نمایید"))
			.MaximumLength(300)
			.WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام صندوق بیش از حد مجاز است"));

		RuleFor(c => c.ChequeSubsidiaryAccountCode)
			.Cascade(CascadeMode.Stop)
			.GreaterThan(0L).WithMessage("حساب معین چک های نزد صندوق وارد نشده است")
			.CustomAsync(async (subsidiaryAccountCode, context, token) =>
			{
				if (TextExtensions.Not(
					    await unitOfWork.SubsidiaryAccountRepository.IsEntityExistsAsync(subsidiaryAccountCode.GetValueOrDefault())))
				{
					context.AddFailure(translate.GetValue("حساب معین چک های نزد صندوق معتبر نمی باشد"));
				}
			});

		RuleFor(c => c.CashSubsidiaryAccountCode)
			.Cascade(CascadeMode.Stop)
			.GreaterThan(0L).WithMessage("حساب معین نقدی وارد نشده است")
			.CustomAsync(async (subsidiaryAccountCode, context, token) =>
			{
				if (TextExtensions.Not(
					    await unitOfWork.SubsidiaryAccountRepository.IsEntityExistsAsync(subsidiaryAccountCode.GetValueOrDefault())))
				{
					context.AddFailure(translate.GetValue("حساب معین نقدی معتبر نمی باشد"));
				}
			});

		RuleFor(c => c)
			.Custom((command, context) =>
			{
				// Example: IsAllUserCredit false with an empty Users list adds the failure, while
				// IsAllUserCredit true passes whatever Users holds.
				if (TextExtensions.Not(command.IsAllUserCredit) && TextExtensions.Not(command.Users.Any()))
				{
					context.AddFailure(translate.GetValue("کاربران مجاز صندوق وارد نشده اند"));
				}
			});
	}
}
