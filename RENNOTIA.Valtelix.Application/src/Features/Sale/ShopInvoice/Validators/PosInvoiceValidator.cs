/*
 * Rejects a ShopInvoicePosParamDto whose Settlements are missing or empty, so an invoice with no
 * payment entries fails FluentValidation with the translated settlement-type message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Validators
{
    /// <summary>
    /// Its only rule is on Settlements, so all other fields pass unchecked here.
    /// </summary>
    public class PosInvoiceValidator : AbstractValidator<ShopInvoicePosParamDto>
    {
        public PosInvoiceValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            // NotEmpty fails on a null Settlements collection and on an empty one.
            RuleFor(c => c.Settlements)
                .NotEmpty()
                .WithMessage(translate.SettlementTypeNotSpecified);
        }
    }
}
