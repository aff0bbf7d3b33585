/*
 * Validates settling an order by invoice serial: the serial must be given, the invoice header is
 * loaded for the requested or current fiscal year, and settlement is refused when the header is
 * missing, certified outside the allowed order and delivery types, or already posted with an
 * accounting document number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

public class SettleOrderingValidator : AbstractValidator<SettleOrderingCommand>
{
    public SettleOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();
        
        RuleFor(c => c.InvoiceSerial).NotEmpty().WithMessage(translate.GetValue("سریال فاکتور وارد نشده"));
        
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // A fiscal year of 0 falls back to the current year from the login token.
            var fiscalYear = command.FiscalYear == 0 ? tokenHelper.LoginInfo.CurrentYear.ToShort() : command.FiscalYear;
            
            var factorHeader = await uow.BaseFactorRepository.GetHeaderAsync([command.InvoiceSerial],fiscalYear);
            if (factorHeader.Any().Not())
            {
                context.AddFailure(translate.GetValue("فاکتور متناظر با سفارش پیدا نشد"));
                return;
            }
            var invoiceSerial = factorHeader.First().Serial;
            // A certified invoice still passes when its order type is 3 or its delivery type is 2;
            // this failure and the document failure below can be reported together.
            if (factorHeader.First().IsCertained && factorHeader.First()?.OrderType != 3 && factorHeader.First()?.DeliveryType != 2)
            {
                context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} تایید شده است امکان تسویه آن وجود ندارد"), invoiceSerial));
            }

            if (factorHeader.First().AccDocumentNumber.HasValue)
            {
                context.AddFailure(string.Format(translate.GetValue("سفارش با سریال فاکتور {0} دارای سند حسابداری است امکان تسویه آن وجود ندارد"), invoiceSerial));
            }
        });
    }
}
