/*
 * Validates an order deletion: the order code must be given, then the order is loaded to find its
 * invoice header by serial and fiscal year, and deletion is refused when that invoice is missing,
 * certified or already has an accounting document number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

public class DeleteOrderingValidator : AbstractValidator<DeleteOrderingCommand>
{
    public DeleteOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        // The unit of work is fetched once when the validator is built and reused by every run of
        // the async rule.
        var uow = unitOfWorkContext.GetUnitOfWork();
        
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد سفارش وارد نشده"));
        
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var order = await uow.OrderingRepository.GetAsync(command.Code);
            var factorHeader = await uow.BaseFactorRepository.GetHeaderAsync([order.InvoiceSerial], order.InvoiceFiscalYear);
            if (factorHeader.Any().Not())
            {
                context.AddFailure(translate.GetValue("فاکتور متناظر با سفارش پیدا نشد"));
                return;
            }
            var invoiceSerial = factorHeader.First().Serial;
            if (factorHeader.First().IsCertained)
            {
                context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} تایید شده است امکان حذف آن وجود ندارد"), invoiceSerial));
            }

            // No return follows the certified check, so a certified invoice that also has a
            // document number yields both failures.
            if (factorHeader.First().AccDocumentNumber.HasValue)
            {
                context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان حذف آن وجود ندارد"), invoiceSerial));
            }
        });
    }
}
