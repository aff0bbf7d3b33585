/*
 * Validates point-of-sale invoice parameters with FluentValidation; its one rule demands
 * settlements.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Utility;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Validators
{
    public class PosInvoiceValidator : AbstractValidator<ShopInvoicePosParamDto>
    {
        public PosInvoiceValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        { 
        
            // NotEmpty fails for a null collection as well as an empty one, so at least one
            // settlement must be supplied.
            RuleFor(c => c.Settlements).NotEmpty().WithMessage(translate.SettlementTypeNotSpecified);
        }
    }
}
