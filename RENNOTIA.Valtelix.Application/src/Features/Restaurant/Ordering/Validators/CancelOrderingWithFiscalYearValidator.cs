/*
 * Applies the same cancel checks as the current-year validator, but each serial carries its own
 * fiscal year. A non-empty rule guards the list. The async rule then groups the entries by fiscal
 * year and loads headers once per group. It adds a failure for each header that has an accounting
 * document or is confirmed.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class CancelOrderingWithFiscalYearValidator : AbstractValidator<CancelOrderingWithFiscalYearCommand>
    {
        public CancelOrderingWithFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.InvoiceSerials).NotEmpty().WithMessage(translate.GetValue("لیست سریال فاکتور ها وارد نشده"));
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // Entries (10, year A), (11, year A) and (12, year B) form two groups, so the
                // repository is called twice: once with serials 10 and 11, once with serial 12.
                var groups = command.InvoiceSerials.GroupBy(x => x.FiscalYear);
                foreach (var group in groups)
                {
                    var serials = group.Select(x => x.InvoiceSerial);
                    var headers = await unitOfWork.BaseFactorRepository.GetHeaderAsync(serials, group.Key);
                    foreach (var header in headers)
                    {
                        if (header.AccDocumentNumber.HasValue)
                            context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان ابطال آن وجود ندارد"), header.Serial));
                        if (header.IsCertained)
                            context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} تایید شده است امکان ابطال آن وجود ندارد"), header.Serial));

                    }
                }
            });
        }
    }
}
