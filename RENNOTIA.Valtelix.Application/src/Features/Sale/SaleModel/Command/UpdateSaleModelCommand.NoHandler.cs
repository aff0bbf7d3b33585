/*
 * Defines the request that carries the full editable state of a sale model, together with its
 * validator. The state includes payment-method flags, seven price-list flags, service-charge
 * settings and optional lists of user, pos and wallet codes. The validator checks only the name
 * and the document type code, with the same rules and messages as the creation validator, and
 * every other field passes unchecked.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;

public class UpdateSaleModelCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
    public string Name { get; set; }
    public int DocumentTypeCode { get; set; }
    public int? CashDeskCode { get; set; }
    public short? ShoppingCenterCode { get; set; }
    public int? ReserveDocumentTypeCode { get; set; }
    public bool HasServiceCharge { get; set; }
    /// <summary>
    /// No rule ties ServiceChargeAmount to HasServiceCharge, so a null amount with HasServiceCharge
    /// set to true is accepted.
    /// </summary>
    public decimal? ServiceChargeAmount { get; set; }
    public bool ServiceChargeIsPercent { get; set; }
    public decimal? MaxCashAmount { get; set; }
    public bool CanPayByCash { get; set; }
    public bool CanPayByPos { get; set; }
    public bool CanPayByGateway { get; set; }
    public bool CanPayByWallet { get; set; }
    public bool CanPayByDebit { get; set; }
    public bool HasPriceList0 { get; set; }
    public bool HasPriceList1 { get; set; }
    public bool HasPriceList2 { get; set; }
    public bool HasPriceList3 { get; set; }
    public bool HasPriceList4 { get; set; }
    public bool HasPriceList5 { get; set; }
    public bool HasPriceList6 { get; set; }
    public bool HasTrackingCode { get; set; }
    /// <summary>
    /// These collections are nullable and the validator does not inspect them, so null lists, empty
    /// lists and duplicate entries all pass validation unchanged.
    /// </summary>
    public IEnumerable<int>? Users { get; set; }
    public IEnumerable<long>? Poses { get; set; }
    public IEnumerable<long>? Wallets { get; set; }
}

public sealed class UpdateSaleModelCommandValidator : AbstractValidator<UpdateSaleModelCommand>
{
    public UpdateSaleModelCommandValidator(ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان مدل فروش وارد نشده است"))
            .MaximumLength(150).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان مدل فروش بیش از حد مجاز است"));
        RuleFor(c => c.DocumentTypeCode).GreaterThan(0).WithMessage(translate.GetValue("نوع سند فروش انتخاب نشده است"));
    }
}
