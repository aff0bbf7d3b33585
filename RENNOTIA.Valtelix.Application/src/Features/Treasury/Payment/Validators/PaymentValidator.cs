/*
 * Checks every payment item in one async custom rule. It adds a failure for each problem instead
 * of stopping, so all rows are reported in one pass, with messages passed through
 * translate.GetValue and naming the row number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Validators;

public class PaymentValidator : AbstractValidator<PaymentParamDto>
{
    public PaymentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is resolved once, when the validator is built, and the rule reuses it
        // on every run.
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // Row numbers start at 1 and rise once per item, so the third item is reported as row
            // 3.
            int recordNumber = 1;

            foreach (var item in command.Items)
            {
                // A row must fill at least one of its five sections.
                if (item.Cash == null && item.Bank == null && item.ChequeOut == null &&
                    item.Cost == null && item.Wallet == null)
                {
                    context.AddFailure(string.Format(translate.GetValue("ردیف {0} اطلاعات مربوط به دریافت وارد نشده است"), recordNumber));
                }

                if (item.ChequeOut != null)
                {
                    // An unknown cheque book code fails the row. For a found book of a guarantee
                    // cheque, the bank account behind the book's BankCode is loaded and must have
                    // a guarantee subsidiary account set.
                    var chequeBook = await unitOfWork.ChequeBookRepository.GetAsync(item.ChequeOut.FromChequeBookCode);
                    if (chequeBook == null)
                    {
                        context.AddFailure(string.Format(translate.GetValue("ردیف {0} دسته چک وجود ندارد"), recordNumber));
                    }
                    else
                    if (item.ChequeOut.Type == Enums.Treasury.ChequeType.Guarantee)
                    {
                        var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(chequeBook.BankCode);

                        if (bankAccount.GuaranteeSubsidiaryAccountCode == null)
                        {
                            context.AddFailure(string.Format(translate.GetValue("حساب معین چک های تضمینی برای حساب بانکی {0} تنظیم نشده است"), bankAccount.Name));
                        }
                    }
                }

                recordNumber++;
            }
        });
    }
}
