/*
 * Defines FluentValidation rules for DeleteTaxIdCommand; only the invoice serial is checked.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public sealed class DeleteTaxIdCommandValidator : AbstractValidator<DeleteTaxIdCommand>
{
    public DeleteTaxIdCommandValidator(IUnitOfWorkContext unitOfWorkContext,
                                       ITranslate translate,
                                       ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Zero, the default for an unset long, fails, as does any negative serial; the message is
        // translated.
        RuleFor(c => c.InvoiceSerial)
            .GreaterThan(0).WithMessage(translate.GetValue("لطفا سریال فاکتور را وارد نمایید"));
    }
}
