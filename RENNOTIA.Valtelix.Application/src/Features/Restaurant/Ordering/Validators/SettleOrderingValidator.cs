/*
 * Validates a settle-order command: the invoice serial must be given, and the matching invoice
 * header must exist and be neither approved nor posted to accounting. The constructor registers a
 * required-serial rule and an asynchronous rule. The asynchronous rule loads headers through a
 * unit of work fetched once at construction, using the command's fiscal year or the user's current
 * year.
 */
using System.Linq;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class SettleOrderingValidator : AbstractValidator<SettleOrderingCommand>
    {
        /// <summary>
        /// Settlement is refused when the invoice is missing, approved, or already has an
        /// accounting document.
        /// </summary>
        public SettleOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
        {
            // One unit of work is obtained at construction and shared by every validation run of
            // this instance.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.InvoiceSerial).NotEmpty()
                .WithMessage(translate.GetValue("سریال فاکتور وارد نشده"));
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // A fiscal year of zero falls back to the user's current year.
                var fiscalYear = command.FiscalYear == 0
                    ? tokenHelper.LoginInfo.CurrentYear.ToShort()
                    : command.FiscalYear;
                var factorHeader =
                    await unitOfWork.BaseFactorRepository.GetHeaderAsync([command.InvoiceSerial], fiscalYear);
                // With no invoice header found the remaining checks are skipped.
                if (!factorHeader.Any())
                {
                    context.AddFailure(translate.GetValue($"فاکتور متناظر با سفارش پیدا نشد"));
                    return;
                }

                // Only the first matching header is checked, and its serial fills the {0}
                // placeholder in both messages.
                var serial = factorHeader.First().Serial;
                if (factorHeader.First().IsCertained)
                {
                    context.AddFailure(string.Format(translate.GetValue($"سفارش با سریال فاکتور {0} تایید شده است امکان تسویه آن وجود ندارد"),serial));
                }

                // Both checks add failures independently, so an approved invoice with an
                // accounting document reports two messages.
                if (factorHeader.First().AccDocumentNumber.HasValue)
                {
                    context.AddFailure(string.Format(translate.GetValue($"سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان تسویه آن وجود ندارد"), serial));
                }

            });



        }
    }
}
