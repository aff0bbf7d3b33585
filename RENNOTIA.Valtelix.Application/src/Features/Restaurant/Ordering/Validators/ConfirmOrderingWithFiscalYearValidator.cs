/*
 * Applies the confirm and unconfirm checks to entries that each name their own fiscal year,
 * reading InvoiceSerialsData rather than a plain serial list. The async rule groups the entries by
 * fiscal year and loads headers once per distinct year. It adds failures as the current-year
 * confirm validator does: an accounting document blocks unconfirming, and cancellation blocks
 * confirming.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class ConfirmOrderingWithFiscalYearValidator : AbstractValidator<ConfirmOrderingWithFiscalYearCommand>
    {
        public ConfirmOrderingWithFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.InvoiceSerialsData).NotEmpty().WithMessage(translate.GetValue("لیست سریال فاکتور ها وارد نشده"));
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // The groups and each serial list are materialized with ToList before the awaited
                // call, so the repository gets a concrete list rather than a deferred query over
                // the command.
                var groups = command.InvoiceSerialsData.GroupBy(x => x.FiscalYear).ToList();
                foreach (var group in groups)
                {
                    var serials = group.Select(x => x.InvoiceSerial).ToList();
                    var headers = await unitOfWork.BaseFactorRepository.GetHeaderAsync(serials, group.Key);
                    // Failures from every year group go into the same context, so one result can
                    // list problem serials from several fiscal years.
                    foreach (var header in headers)
                    {
                        if (!command.IsConfirmed)
                        {
                            if (header.AccDocumentNumber.HasValue)
                                context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان برگشت از تایید آن وجود ندارد"), header.Serial));
                        }
                        if (command.IsConfirmed && header.IsCanceled)
                            context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} ابطال شده است امکان تایید وجود ندارد"), header.Serial));
                    }
                }
            });
        }
    }
}
