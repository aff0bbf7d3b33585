/*
 * Holds the wallet rules shared by the create and update validators: a required name of at most
 * 500 characters, a required bank account code, and an async check that the account exists and has
 * an accepted currency type.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Validators
{
    public class WalletValidator : AbstractValidator<WalletParamDto>
    {
        public WalletValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام کیف پول وارد نشده است")).MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام کیف پول بیشتر از حد مجاز است"));
            RuleFor(c => c.BankAccountCode).NotEmpty().WithMessage(translate.GetValue("کد حساب بانکی کیف پول وارد نشده است"));
            // This whole-object rule is separate from the NotEmpty rule above, so it still queries
            // the repository when BankAccountCode is empty. Each branch adds one failure and
            // stops.
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(command.BankAccountCode);
                if (bankAccount == null)
                {
                    context.AddFailure(translate.GetValue("کد حساب بانکی وجود ندارد"));
                    return;
                }
                // Currency codes below 9999 are rejected: 9998 fails, while 9999 and above pass.
                if (bankAccount.CurrencyTypeCode < 9999)
                {
                    context.AddFailure(translate.GetValue("نوع ارز حساب بانکی معتبر نمی باشد"));
                    return;
                }
          
            });

        }
    }
}
