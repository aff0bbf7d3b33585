/*
 * Validates a request to change the tax-system control flag on a set of invoices: the serial list
 * must not be empty, and when the flag is being cleared, each serial that the base factor
 * repository reports as already sent for the current fiscal year fails with a message naming it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Validators;

public class ChangeTaxPayersControlInvoiceValidator : AbstractValidator<ChangeTaxPayersControlInvoiceCommand>
{
    public ChangeTaxPayersControlInvoiceValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper,
        ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // This value is read once, when the validator is built, so every check this instance makes
        // uses that year; -1 is passed to ToShort as its fallback.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        RuleFor(c => c.InvoiceSerials)
            .NotEmpty()
            .WithMessage(translate.GetValue("لیست سریال صورتحساب وارد نشده"));
        
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                // The loop runs only when clearing the flag; a null list has already failed
                // NotEmpty above.
                if(command.InvoiceSerials != null && command.TaxPayersIsControled.Not())
                foreach (var serial in command.InvoiceSerials)
                {
                    if (await unitOfWork.BaseFactorRepository.IsSendTaxPayersAsync(serial, fiscalYear))
                    {
                        context.AddFailure(string.Format(translate.GetValue("صورتحساب با سریال {0} به سامانه مودیان ارسال شده امکان برگشت از کنترل وجود ندارد"),serial));
                    }
                }
            });
    }
}
