/*
 * Holds the receipt rules shared by the create and update validators. One async custom rule runs
 * over the whole parameter object. For each item it checks that some payment detail is present,
 * and that a guarantee cheque's cash desk has a guarantee subsidiary account. Failures are
 * translated, numbered by row and collected for all rows rather than stopping at the first.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Validators;
public class ReceiptValidator : AbstractValidator<ReceiptParamDto>
{
    public ReceiptValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
          

        // The rule targets the whole object so the loop can report each row by position. Every
        // failing row adds its own message.
        RuleFor(c=> c).CustomAsync(async (command, context, token) =>
        {

            // Rows are numbered from 1 in messages. Example: a third item with no Cash, Bank,
            // ChequeIn or Income is reported with the number 3.
            var i = 1;
            foreach (var item in command.Items)
            {
                if (item.Cash == null && item.Bank == null && item.ChequeIn == null && item.Income == null )
                {
                    context.AddFailure(string.Format(translate.GetValue("ردیف {0} اطلاعات مربوط به دریافت وارد نشده است"), i)); 
                }


                // Only guarantee cheques need the desk lookup. If the desk code finds nothing, no
                // failure is added here.
                if (item.ChequeIn?.Type == ChequeType.Guarantee)
                {
                    var toCashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.ChequeIn.ToCashDeskCode);
                    if (toCashDesk != null)
                    {
                        if (toCashDesk.GuaranteeSubsidiaryAccountCode == null)
                        {
                            context.AddFailure(string.Format(translate.GetValue("حساب معین چک های تضمینی برای صندوق خزانه {0} تنظیم نشده است"), toCashDesk.Name));
                        }
                    }
                }

                i++;
            }
        });

    }
}
