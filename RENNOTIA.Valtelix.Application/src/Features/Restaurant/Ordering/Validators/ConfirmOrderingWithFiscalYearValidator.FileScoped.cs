using FluentValidation;
using JetBrains.Annotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;
/// <summary>
/// Confirm/unconfirm rules as in ConfirmOrderingValidator, with each serial carrying its own fiscal
/// year.
/// </summary>
[UsedImplicitly]
public class ConfirmOrderingWithFiscalYearValidator : AbstractValidator<ConfirmOrderingWithFiscalYearCommand>
{
    public ConfirmOrderingWithFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // This checks InvoiceSerialsData, not InvoiceSerials as the other validators do.
        RuleFor(c => c.InvoiceSerialsData)
            .NotEmpty()
            .WithMessage(translate.GetValue("لیست سریال فاکتور ها وارد نشده"));
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                // گروه‌بندی بر اساس سال مالی
                var groups = command.InvoiceSerialsData.GroupBy(x => x.FiscalYear).ToList();

                foreach (var group in groups)
                {
                    // تبدیل گروه به لیستی از سریال‌ها
                    var serialsData = group.Select(x => x.InvoiceSerial).ToList();

                    // بازیابی هدر فاکتورها از دیتابیس
                    var headers = await unitOfWork.BaseFactorRepository.GetHeaderAsync(serialsData, group.Key);
                    // Headers are checked year by year, and failures from every year go into the
                    // same result. A serial with no header in its year is skipped silently.
                    foreach (var header in headers)
                    {
                        //امکان برگشت از تایید آن وجود ندارد
                        if (command.IsConfirmed.Not())
                        {
                            if (header.AccDocumentNumber.HasValue)
                            {
                                //سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان برگشت از تایید آن وجود ندارد
                                context.AddFailure(string.Format(
                                    translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان برگشت از تایید آن وجود ندارد"),
                                    header.Serial));
                            }
                        }
                        // The cancellation check runs only on confirmation and does not depend on
                        // the voucher.
                        if (command.IsConfirmed && header.IsCanceled)
                        {
                            //سفارش با سریال فاکتور {0} ابطال شده است امکان تایید وجود ندارد
                            context.AddFailure(string.Format(
                                translate.GetValue("سفارش با سریال فاکتور {0} ابطال شده است امکان تایید وجود ندارد"),
                                header.Serial));

                        }
                    }
                }
            });
        
    }
}
