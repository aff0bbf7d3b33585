/*
 * Holds the wallet rules shared by the create and update validators. It requires a name of at most
 * 500 characters and a bank account code. An async check then confirms that the account exists and
 * has an accepted currency type code.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Validators;

public class WalletValidator:AbstractValidator<WalletParamDto>
{
    public WalletValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once here and captured by the async rule below, so every run
        // of this validator instance uses it.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام کیف پول وارد نشده است"))
            .MaximumLength(500)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام کیف پول بیشتر از حد مجاز است"));

        RuleFor(c => c.BankAccountCode).NotEmpty()
            .WithMessage(translate.GetValue("کد حساب بانکی کیف پول وارد نشده است"));
        
        // This custom rule is separate from the one above, so it still runs when BankAccountCode
        // is empty; a missing account then adds a second failure.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var bankAccount =
                await unitOfWork.BankAccountRepository.GetAsync(command.BankAccountCode);

            if (bankAccount == null)
            {
                context.AddFailure(translate.GetValue("کد حساب بانکی وجود ندارد"));
                return;
            }
            
            // Only codes of 9999 and above pass. For example, 10000 is accepted, while 42 adds a
            // failure.
            if (bankAccount.CurrencyTypeCode < 9999)
            {
                context.AddFailure(translate.GetValue("نوع ارز حساب بانکی معتبر نمی باشد"));
            }

            return;
        });

    }
}
