/*
 * Validates a create bank account command. The shared bank account rules come from
 * BankAccountValidator through Include, and a detail account code must exist whenever one is
 * given.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Validators;

public class CreateBankAccountValidator : AbstractValidator<CreateBankAccountCommand>
{
    public CreateBankAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new BankAccountValidator(unitOfWorkContext, translate));

        // A null DetailAccountCode skips the existence check entirely, so the ! and .Value below
        // never see a missing value.
        When(c=>c.DetailAccountCode.HasValue, () =>
        {
            RuleFor(c => c.DetailAccountCode).CustomAsync(async (detailAccountCode, context, token) =>
            {
                if ((await unitOfWork.DetailAccountRepository.IsEntityExistsAsync(detailAccountCode!.Value)).Not())
                {
                    context.AddFailure(translate.GetValue("کد یا شناسه حساب تفصیلی صندوق معتبر نمی باشد"));
                }
            });
        });
    }
}
