/*
 * Blocks deletion of an order whose invoice is missing, confirmed or already posted to an
 * accounting document. It reads the order by code, then loads the invoice header by the order's
 * serial and fiscal year.
 */
using System.Linq;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class DeleteOrderingValidator : AbstractValidator<DeleteOrderingCommand>
    {
        public DeleteOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
            ITokenHelper tokenHelper)
        {
            // The unit of work is obtained once, when the validator is built, and reused by every
            // run of the rule below.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code).NotEmpty()
                .WithMessage(translate.GetValue("کد سفارش وارد نشده"));
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // The order supplies the invoice serial and fiscal year used in the header lookup.
                var order = await unitOfWork.OrderingRepository.GetAsync(command.Code, 0);

                var factorHeader =
                    await unitOfWork.BaseFactorRepository.GetHeaderAsync([order.InvoiceSerial], order.InvoiceFiscalYear);
                // Without a header there is nothing to inspect, so the rule stops here with a
                // single failure.
                if (!factorHeader.Any())
                {
                    context.AddFailure(translate.GetValue($"فاکتور متناظر با سفارش پیدا نشد"));
                    return;
                }

                // Only the first returned header is examined. Its serial is placed into the
                // messages through the {0} placeholder.
                var serial = factorHeader.First().Serial;
                if (factorHeader.First().IsCertained)
                {
                    context.AddFailure(string.Format(translate.GetValue($"سفارش با سریال فاکتور {0} تایید شده است امکان حذف آن وجود ندارد"),serial));
                }

                // This check is not exclusive with the confirmation check above, so a confirmed
                // invoice that also has a document number reports two failures.
                if (factorHeader.First().AccDocumentNumber.HasValue)
                {
                    context.AddFailure(string.Format(translate.GetValue($"سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان حذف آن وجود ندارد"), serial));
                }
            });
        }
    }
}
