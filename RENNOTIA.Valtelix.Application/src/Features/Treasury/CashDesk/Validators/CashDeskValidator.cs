/*
 * Validates cash desk input with FluentValidation. CashDeskValidator holds the shared rules on the
 * name, the two subsidiary account codes and the permitted users. CreateCashDeskValidator pulls
 * those rules in through Include and adds a check on the detail account. The account checks run
 * asynchronously against repositories of a unit of work that each constructor fetches once from
 * the context, so every rule of one validator instance queries through that same unit of work.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Validators;

public class CashDeskValidator : AbstractValidator<CashDeskParamDto>
{
    public CashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("لطفا نام صندوق را وارد نمایید"))
            .MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام صندوق بیش از حد مجاز است"));

        // Cascade Stop ends this chain at the first failure, so a code of zero or below is
        // reported once and never reaches the repository lookup.
        RuleFor(c => c.ChequeSubsidiaryAccountCode)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0L).WithMessage("حساب معین چک های نزد صندوق وارد نشده است")
            .CustomAsync(async (subsidiaryAccountCode, context, token) =>
            {
                // GetValueOrDefault turns a null code into 0 before the existence query runs.
                var result = await unitOfWork.SubsidiaryAccountRepository.IsEntityExistsAsync(subsidiaryAccountCode.GetValueOrDefault());
                if (!result)
                {
                    context.AddFailure(translate.GetValue("حساب معین چک های نزد صندوق معتبر نمی باشد"));
                }
            });

        RuleFor(c => c.CashSubsidiaryAccountCode)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0L).WithMessage("حساب معین نقدی وارد نشده است")
            .CustomAsync(async (subsidiaryAccountCode, context, token) =>
            {
                var result = await unitOfWork.SubsidiaryAccountRepository.IsEntityExistsAsync(subsidiaryAccountCode.GetValueOrDefault());
                if (!result)
                {
                    context.AddFailure(translate.GetValue("حساب معین نقدی معتبر نمی باشد"));
                }
            });

        // This rule checks the whole object. Users are required only when the desk is not open to
        // all users, so with IsAllUserCredit true an empty Users list passes.
        RuleFor(c => c)
            .Custom((command, context) =>
            {
                if (!command.IsAllUserCredit && !command.Users.Any())
                {
                    context.AddFailure(translate.GetValue("کاربران مجاز صندوق وارد نشده اند"));
                }
            });
    }
}

public class CreateCashDeskValidator : AbstractValidator<Features.Treasury.CashDesk.Commands.CreateCashDeskCommand>
{
    public CreateCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Include runs every rule of the shared validator against this command, so create requests
        // also get the name, account and user checks.
        Include(new CashDeskValidator(unitOfWorkContext, translate));

        // The detail account is optional. With no value the rule below is skipped, and with a
        // value it must exist in the detail account repository.
        When(c => c.DetailAccountCode.HasValue, () =>
        {
            RuleFor(c => c.DetailAccountCode)
                .CustomAsync(async (detailAccountCode, context, token) =>
                {
                    var result = await unitOfWork.DetailAccountRepository.IsEntityExistsAsync(detailAccountCode.GetValueOrDefault());
                    if (!result)
                    {
                        context.AddFailure(translate.GetValue("کد یا شناسه حساب تفصیلی صندوق معتبر نمی باشد"));
                    }
                });
        });
    }
}
