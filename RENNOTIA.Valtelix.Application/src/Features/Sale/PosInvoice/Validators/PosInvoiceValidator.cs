/*
 * Validates a CreatePosInvoiceCommand before it is handled, using one rule: Settlements must not
 * be null or empty, or validation fails with the translator's settlement-type message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.PosInvoice.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PosInvoice.Validators;

public class PosInvoiceValidator : AbstractValidator<CreatePosInvoiceCommand>
{
    public PosInvoiceValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        RuleFor(c => c.Settlements)
            .NotEmpty().WithMessage(translate.SettlementTypeNotSpecified);
    }
}
