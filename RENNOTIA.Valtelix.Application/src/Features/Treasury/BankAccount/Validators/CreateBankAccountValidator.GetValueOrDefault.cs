/*
 * Validates a create request. It applies every shared bank account rule and checks that the detail
 * account exists, but only when a detail account code is supplied.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Validators;

public class CreateBankAccountValidator : AbstractValidator<CreateBankAccountCommand>
{
    public CreateBankAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new BankAccountValidator(unitOfWorkContext, translate));

        When(c => c.DetailAccountCode.HasValue, () =>
        {
            RuleFor(c => c.DetailAccountCode).CustomAsync(async (detailAccountCode, context, token) =>
            {
                // GetValueOrDefault never falls back to 0 here, because the enclosing When already
                // requires HasValue. Not() inverts the existence result, so a missing detail
                // account adds the failure.
                if ((await unitOfWork.DetailAccountRepository.IsEntityExistsAsync(detailAccountCode.GetValueOrDefault())).Not())
                {
                    context.AddFailure(translate.GetValue("کد یا شناسه حساب تفصیلی صندوق معتبر نمی باشد"));
                }
            });
        });
    }
}
