/*
 * Updates an existing shop invoice and then rebuilds its settlements. The handler first checks
 * that the invoice date stays in the invoice's fiscal year, which may switch the user's current
 * year. It then loads the stored header and maps the request items into factor items. Next it
 * sends UpdateFactorCommand, records the sale model, and finally deletes every settlement before
 * sending the new ones. This order matters: the fiscal year must be settled before anything reads
 * or writes it, and the delete must come before the re-settle.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Sale;
using static Utils.TextExtensions;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

/// <summary>
/// Primary-constructor handler; its parameters are copied into readonly fields below.
/// </summary>
internal sealed class UpdateShopInvoiceCommandHandler(
    ITokenHelper tokenHelper,
    IMediator mediator,
    ITranslate translate,
    IUnitOfWorkContext unitOfWorkContext
) : IRequestHandler<UpdateShopInvoiceCommand, BaseCommandResponse<bool>>
{
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly IMediator _mediator = mediator;
    private readonly ITranslate _translate = translate;
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    public async Task<BaseCommandResponse<bool>> Handle(UpdateShopInvoiceCommand request, CancellationToken cancellationToken)
    {
        // Runs first because it can throw on a date outside the invoice's year, and it can also
        // change the user's current fiscal year before anything else is read.
        var fiscalYear = await SetFiscalYearAsync(request.Date, request.FiscalYear);
        // Serial, DocumentTypeCode, SaleSystemCode and ReferenceCode come from this stored header
        // rather than from the request, so an update cannot change them.
        var invoiceResult = await _mediator.Send(new GetFactorHeaderQuery { FiscalYear = fiscalYear, Serial = request.Serial }, cancellationToken);
        var invoice = invoiceResult.Data;
        // The RoundingLimit setting is converted to decimal and passed as RoundAmountBase next to
        // the request's own RoundAmount.
        var roundingLimit = (await _mediator.Send(new GetKeyValueQuery { Key = "RoundingLimit" })).Data.ToDecimal();
        var factorItems = new List<FactorItemParamDto>();
        // Each request item maps one-to-one onto a FactorItemParamDto, with its Index, Code and
        // BaseCode carried over unchanged.
        foreach (var item in request.Items)
        {
            factorItems.Add(new FactorItemParamDto
            {
                Index = item.Index,
                Product = new FactorItemProductParamDto
                {
                    Code = item.ProductCode,
                    Id = item.ProductId,
                    PropertyCode = item.ProductPropertyCode
                },
                UnitCode = item.UnitCode,
                Qty = item.Qty,
                Discount = item.Discount,
                SumPrice = item.SumPrice,
                Toll = item.Toll,
                Tax = item.Tax,
                ProductTrackingDate = item.ProductTrackingDate,
                ProductTrackingCode = item.ProductTrackingCode,
                ProductSerialNumber = item.ProductSerialNumber,
                ProductExpireDate = item.ProductExpireDate,
                BaseCode = item.BaseCode,
                Code = item.Code
            });
        }

        // A null currency falls back to the login's base currency and a null rate to 1; IsShopMode
        // is fixed to true and IsQtyRegistration to false.
        var response = await _mediator.Send(new UpdateFactorCommand
        {
            FiscalYear = fiscalYear,
            Serial = invoice.Serial,
            Date = request.Date,
            Time = request.Time,
            CurrencyType = new() { Code = request.CurrencyTypeCode ?? _tokenHelper.LoginInfo.BaseCurrencyCode },
            Correspondent = new() { Code = request.CorrespondentCode },
            Store = new() { Code = request.StoreCode },
            CurrencyRate = request.CurrencyRate ?? 1,
            DocumentType = new() { Code = invoice.DocumentTypeCode },
            SaleSystemCode = invoice.SaleSystemCode,
            IsQtyRegistration = false,
            RegistrationType = _translate.GetValue("ثبت با تسویه"),
            Items = factorItems,
            CorrespondentTitle = request.CorrespondentTitle,
            CorrespondentTel = request.CorrespondentTel,
            Number = request.Number,
            ProductDeliveryAddress = request.ProductDeliveryAddress,
            Summary = request.Summary,
            IsShopMode = true,
            IsReturnFromCanceled = request.IsReturnFromCanceled,
            ReferenceCode = invoice.ReferenceCode,
            RoundAmount = request.RoundAmount.ToDecimal(),
            RoundAmountBase = roundingLimit
        }, cancellationToken);
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // "is > 0" treats null, 0 and negatives alike. For example, SaleModelCode = 0 makes the
        // handler fall back to the code already stored for this serial and fiscal year.
        var saleModelCode = request.SaleModelCode is > 0
            ? request.SaleModelCode.Value
            : await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(request.Serial, fiscalYear);

        // The sale-model checks apply only when all three hold: the active module is Meldevik, the
        // invoice's sale system is the Meldevik shop type, and a positive sale model code was
        // resolved.
        if (_tokenHelper.LoginInfo.ActiveModule == GheyasModule.Meldevik
            && invoice.SaleSystemCode == ((int)ShopSystemType.Meldevik).ToLong(-1)
            && saleModelCode > 0)
        {
            var validSaleModels = (await unitOfWork.SaleModelRepository.GetValidSaleModelByUserAsync(_tokenHelper.LoginInfo.UserCode)).ToList();
            // The model must be among those the repository reports as valid for the logged-in
            // user; otherwise the update stops with an access error.
            var saleModel = validSaleModels.FirstOrDefault(x => x.Code == saleModelCode)
                ?? throw new ApplicationException(_translate.GetValue("شما به این مدل فروش دسترسی ندارید"));

            // A model with no shopping centre (null or not positive) is rejected, because that
            // centre is written to the invoice below.
            if (saleModel.ShoppingCenterCode is null or <= 0)
                throw new ApplicationException(_translate.GetValue("مرکز فروش برای مدل فروش انتخاب\u200Cشده تعریف نشده است. لطفاً از تنظیمات یکپارچه، بخش خرید و فروش، تب مدل فروش وارد شده و مرکز فروش را مشخص کنید."));

            // Pre-invoices skip the payment-method check; all other document types must use only
            // methods the sale model allows.
            if (invoice.DocumentTypeParentCode != ((int)SaleDocumentTypeParent.PreInvoice).ToInt(-1))
                ValidateMeldevikPaymentMethods(saleModel, request.Settlements);

            await unitOfWork.BaseFactorRepository.UpdateSaleModelCodeAsync(request.Serial, fiscalYear, saleModelCode, saleModel.ShoppingCenterCode);
        }
        else if (request.SaleModelCode is > 0)
        {
            // Reached only when the request itself carried a positive code; the shopping centre is
            // then written as null. When the code came from storage and the Meldevik path does not
            // apply, nothing is written.
            await unitOfWork.BaseFactorRepository.UpdateSaleModelCodeAsync(request.Serial, fiscalYear, request.SaleModelCode.Value, null);
        }

        // Existing settlements are always removed, so a request with no settlements leaves the
        // invoice with none.
        await _mediator.Send(new DeleteShopInvoiceSettlementCommand { FiscalYear = fiscalYear, InvoiceSerial = request.Serial }, cancellationToken);
        if (request.Settlements != null && request.Settlements.Any())
        {
            await _mediator.Send(new SettleShopInvoiceCommand { Serial = request.Serial, Details = request.Settlements }, cancellationToken);
        }
        // The returned message comes from the factor update, not from the settlement steps.
        return new BaseCommandResponse<bool> { Data = true, Message = response.Message };
    }

    /// <summary>
    /// Each settlement counts as Cash when its Type is null or not positive, and a positive PosCode
    /// forces Pos. For example, Type = Cash with PosCode = 5 is checked as Pos against CanPayByPos.
    /// Other types pass unchecked, and an empty or null list returns at once.
    /// </summary>
    private void ValidateMeldevikPaymentMethods(SaleModelHeaderDto saleModel, IEnumerable<ShopInvoiceSettlementItemParamDto>? settlements)
    {
        if (settlements == null || !settlements.Any())
            return;

        foreach (var settlement in settlements)
        {
            var settlementType = settlement.Type > 0 ? settlement.Type.Value : PosInvoiceSettlementType.Cash;
            if (settlement.PosCode is > 0)
                settlementType = PosInvoiceSettlementType.Pos;

            if (settlementType == PosInvoiceSettlementType.Cash && !saleModel.CanPayByCash)
                throw new ApplicationException(_translate.GetValue("ثبت نقدی در مدل فروش انتخابی مجاز نیست"));

            if (settlementType == PosInvoiceSettlementType.Pos && !saleModel.CanPayByPos)
                throw new ApplicationException(_translate.GetValue("پرداخت با کارت\u200Cخوان در مدل فروش انتخابی مجاز نیست"));
        }
    }

    /// <summary>
    /// Returns the code of the active fiscal year whose FromDate..ToDate range, inclusive at both
    /// ends, contains the invoice date. Years are sorted by Code descending, so if ranges overlap
    /// the highest code wins. The method throws if the previous year is 0, if no active years
    /// exist, if none matches the date, or if the match differs from fiscalYearPrev. For example,
    /// prev 5 with a date inside year 6 throws. If the match differs from the login's current year,
    /// it switches the current year to the match.
    /// </summary>
    private async Task<short> SetFiscalYearAsync(DateTime invoiceDate, short fiscalYearPrev)
    {
        var currentFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        var fiscalYears = (await _mediator.Send(new GetAllFiscalYearQuery
        {
            Filter = "WHERE IsActive = 1",
            Sort = "Code DESC"
        })).Data.Result;

        if (fiscalYearPrev == 0)
            throw new ApplicationException(_translate.GetValue("سال مالی فاکتور وارد نشده"));

        if (!fiscalYears.Any())
            throw new ApplicationException(_translate.GetValue("هیچ سال مالی ای تعریف نشده"));

        short? fiscalYear = fiscalYears
            .FirstOrDefault(x => x.FromDate <= invoiceDate && x.ToDate >= invoiceDate)
            ?.Code;

        if (fiscalYear is null)
            throw new ApplicationException(_translate.GetValue("سال مالی متناسب با تاریخ فاکتور تعریف نشده"));

        if (fiscalYearPrev != fiscalYear)
            throw new ApplicationException(_translate.GetValue("امکان تغییر تاریخ فاکتور به سال بعد یا قبل وجود ندارد"));

        if (currentFiscalYear != fiscalYear)
            await _mediator.Send(new ChangeCurrentFiscalYearCommand { Code = fiscalYear.Value });
        return fiscalYear.Value;
    }
}
