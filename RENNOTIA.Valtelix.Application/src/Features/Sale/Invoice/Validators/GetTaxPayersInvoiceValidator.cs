/*
 * Checks only that a GetTaxPayersInvoiceQuery has a non-empty InvoiceSerials list, and fails with
 * a translated message otherwise.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Validators;

public class GetTaxPayersInvoiceValidator : AbstractValidator<GetTaxPayersInvoiceQuery>
{
    public GetTaxPayersInvoiceValidator(ITranslate translate)
    {
        RuleFor(c => c.InvoiceSerials)
            .NotEmpty()
            .WithMessage(translate.GetValue("صورتحسابی برای ارسال پیدا نشد"));
    }
}
