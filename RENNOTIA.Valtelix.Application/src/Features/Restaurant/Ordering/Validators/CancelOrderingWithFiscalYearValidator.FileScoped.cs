/*
 * Checks a cancel request whose serials each carry their own fiscal year. Besides the non-empty
 * rule, the async rule splits the serials by year and loads headers once per year through the
 * repository. It adds a failure for each header that has an accounting document number and another
 * for each header that is confirmed.
 */
using FluentValidation;
using JetBrains.Annotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

[UsedImplicitly]
public class CancelOrderingWithFiscalYearValidator : AbstractValidator<CancelOrderingWithFiscalYearCommand>
{
    public CancelOrderingWithFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.InvoiceSerials)
            .NotEmpty()
            .WithMessage(translate.GetValue("لیست سریال فاکتور ها وارد نشده"));
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                // Example: serials A and B in year Y1 and C in year Y2 form two groups, so
                // GetHeaderAsync is called twice, first with (A, B) and Y1, then with (C) and Y2.
                var groups = command.InvoiceSerials
                    .GroupBy(x => x.FiscalYear);

                foreach (var group in groups)
                {
                    var serials = group
                        .Select(x => x.InvoiceSerial);

                    // Each lookup is awaited before the next group starts, so the calls run one
                    // after another, and failures from all years collect in the same context.
                    var headers = await unitOfWork.BaseFactorRepository
                        .GetHeaderAsync(serials, group.Key);

                    foreach (var header in headers)
                    {
                        if (header.AccDocumentNumber.HasValue)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان ابطال آن وجود ندارد"),
                                header.Serial));
                        }
                        
                        if (header.IsCertained)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("سفارش با سریال فاکتور {0} تایید شده است امکان ابطال آن وجود ندارد"),
                                header.Serial));
                        }
                    }
                }
            });
    }
}
