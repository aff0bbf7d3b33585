/*
 * Validates a command that creates a subsidiary account. Plain rules require a non-empty code and
 * a non-empty name of at most 255 characters. One asynchronous custom rule then checks the command
 * against stored accounts and against the code lengths configured for the logged-in user. Each
 * failed check adds its own translated message, so one command can return several errors together.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Validators
{

    public class CreateSubsidiaryAccountValidator : AbstractValidator<CreateSubsidiaryAccountCommand>
    {

        public CreateSubsidiaryAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            // The returned unit of work is discarded here; the custom rule below fetches its own
            // each time it runs.
            unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد حساب معین وارد نشده است"));

            RuleFor(c => c.Name)
                .NotEmpty()
                .WithMessage(translate.GetValue("نام حساب معین وارد نشده است"))
                .MaximumLength(255)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان حساب معین بیش از حد مجاز است"));

            // The rule targets the whole command because its checks compare Code with
            // LedgerAccountCode and with per-user settings.
            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>

                {
                    var unitOfWork = unitOfWorkContext.GetUnitOfWork();

                    // An existing code is reported, but the remaining checks still run and can add
                    // more failures.
                    if (await unitOfWork.SubsidiaryAccountRepository.IsEntityExistsAsync(command.Code))
                    {
                        // The duplicate message puts the submitted code into the {0} placeholder
                        // of the translated text.
                        context.AddFailure(string.Format(translate.GetValue("کد حساب معین {0} قبلا در سیستم ثبت شده است"), command.Code));
                    }

                    // The code length must equal the configured subsidiary length exactly; a null
                    // code counts as empty and fails.
                    if (command.Code.ToStringEmpty().Length != tokenHelper.LoginInfo.SubsidiaryAccountLength)
                    {
                        // This message shows the required length, not the length that was
                        // submitted.
                        context.AddFailure(string.Format(translate.GetValue("کد حساب معین باید به طول {0} کاراکتر باشد"), tokenHelper.LoginInfo.SubsidiaryAccountLength));
                    }

                    // All failures are collected together; an unknown ledger code does not stop
                    // the later prefix check.
                    if (!await unitOfWork.LedgerAccountRepository.IsEntityExistsAsync(command.LedgerAccountCode))
                    {
                        // The invalid ledger message has no placeholder, so the submitted ledger
                        // code is not shown.
                        context.AddFailure(translate.GetValue("کد حساب کل نامعتبر است"));
                    }

                    // The length is checked first so Substring cannot throw. Example: ledger
                    // length 2, ledger "12": code "1234" passes, "1334" fails.
                    if (command.Code.ToStringEmpty().Length < tokenHelper.LoginInfo.LedgerAccountLength
                        || command.Code.ToStringEmpty().Substring(0, tokenHelper.LoginInfo.LedgerAccountLength) != command.LedgerAccountCode.ToStringEmpty())
                    {
                        context.AddFailure(translate.GetValue("کد حساب معین باید با کد حساب کل مرتبط با آن شروع شود"));
                    }
                });

        }

    }

}
