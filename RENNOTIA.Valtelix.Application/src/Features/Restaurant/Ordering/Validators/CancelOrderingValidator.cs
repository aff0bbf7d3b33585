/*
 * Validates a request to cancel a list of invoice serials in the logged-in user's current fiscal
 * year. One rule requires the list to be non-empty. An async rule loads the matching invoice
 * headers and rejects cancelling any header that already has an accounting document or is
 * confirmed.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class CancelOrderingValidator : AbstractValidator<CancelOrderingCommand>
    {
        public CancelOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The fiscal year is read once, when the validator is built, and the async rule below
            // uses that captured value.
            var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

            RuleFor(c => c.InvoiceSerials).NotEmpty().WithMessage(translate.GetValue("لیست سریال فاکتور ها وارد نشده"));
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var headers = await unitOfWork.BaseFactorRepository.GetHeaderAsync(command.InvoiceSerials, fiscalYear);
                // Only headers the repository returns are checked, so a serial with no header adds
                // no failure. A header that has an accounting document and is also confirmed adds
                // two failures.
                foreach (var header in headers)
                {
                    if (header.AccDocumentNumber.HasValue)
                        context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان ابطال آن وجود ندارد"), header.Serial));
                    if (header.IsCertained)
                        context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} تایید شده است امکان ابطال آن وجود ندارد"), header.Serial));
                }
            });
        }
    }
}
