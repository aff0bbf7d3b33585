/*
 * Edits a shop sale invoice in four steps. First it fixes the fiscal year from the new date and
 * loads the stored header. Next it maps the shop items into an UpdateFactorCommand, which carries
 * the invoice-level values taken from that header. Then it sets the sale model, and for Meldevik
 * logins on Meldevik-system invoices it also checks the model first. Last it clears the invoice's
 * settlements and writes the request's rows again through SettleShopInvoiceCommand.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

/// <summary>
/// فرمان ویرایش فاکتور فروش فروشگاهی
/// </summary>
public class UpdateShopInvoiceCommand : ShopInvoiceParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Key of the invoice being edited; the header lookup, sale model update and settlement rows
    /// all use it.
    /// </summary>
    public long Serial { get; set; }
    /// <summary>
    /// Must be nonzero and must equal the active year whose range holds Date, or SetFiscalYearAsync
    /// throws.
    /// </summary>
    public short FiscalYear { get; set; }
    /// <summary>
    /// Passed unchanged to UpdateFactorCommand.
    /// </summary>
    public bool IsReturnFromCanceled { get; set; }
    /// <summary>
    /// Output: Deleted products of the invoice
    /// </summary>
    public IEnumerable<FactorItemLiteDto>? Out_DeletedProducts { get; set; }
}

internal sealed class UpdateShopInvoiceCommandHandler : IRequestHandler<UpdateShopInvoiceCommand, BaseCommandResponse<bool>>
{
    private readonly ITokenHelper _tokenHelper;
    private readonly IMediator _mediator;
    private readonly ITranslate _translate;
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public UpdateShopInvoiceCommandHandler(ITokenHelper tokenHelper, IMediator mediator, ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
    {
        _tokenHelper   = tokenHelper;
        _mediator      = mediator;
        _translate     = translate;
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// The fiscal year is resolved first because every later read and write is keyed by it.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(UpdateShopInvoiceCommand request, CancellationToken cancellationToken)
    {
        short      fiscalYear  = await SetFiscalYearAsync(request.Date, request.FiscalYear);
        // Document type, sale system, reference code and serial are taken from this stored header,
        // not from the request, so an edit keeps them as they were.
        var        header      = await _mediator.Send(new GetFactorHeaderQuery { FiscalYear = fiscalYear, Serial = request.Serial },cancellationToken);
        var        invoice     = header.Data;

        // Converted with a default of 0 and passed as RoundAmountBase next to the request's
        // RoundAmount.
        decimal    roundingLimit = (await _mediator.Send(new GetKeyValueQuery { Key = "RoundingLimit" })).Data.ToDecimal(0);

        // Each shop item becomes one factor item with the same Index, so the item order stays the
        // same.
        List<FactorItemParamDto> items = [];
        foreach (var x in request.Items)
        {
            items.Add(new FactorItemParamDto
            {
                Index               = x.Index,
                Product             = new FactorItemProductParamDto
                {
                    Code            = x.ProductCode,
                    Id              = x.ProductId,
                    PropertyCode    = x.ProductPropertyCode
                },
                UnitCode            = x.UnitCode,
                Qty                 = x.Qty,
                Discount            = x.Discount,
                SumPrice            = x.SumPrice,
                Toll                = x.Toll,
                Tax                 = x.Tax,
                ProductTrackingDate = x.ProductTrackingDate,
                ProductTrackingCode = x.ProductTrackingCode,
                ProductSerialNumber = x.ProductSerialNumber,
                ProductExpireDate   = x.ProductExpireDate,
                BaseCode            = x.BaseCode,
                Code                = x.Code
            });
        }

        // A missing currency code falls back to the login's base currency and a missing rate to 1.
        var command = new UpdateFactorCommand
        {
            FiscalYear      = fiscalYear,
            Serial          = invoice.Serial,
            Date            = request.Date,
            Time            = request.Time,
            
            CurrencyType    = new()
            {
                Code = request.CurrencyTypeCode ?? _tokenHelper.LoginInfo.BaseCurrencyCode
            },
            Correspondent   = new() { Code = request.CorrespondentCode },
            Store           = new() { Code = request.StoreCode },
            CurrencyRate    = request.CurrencyRate ?? 1m,
            DocumentType    = new() { Code = invoice.DocumentTypeCode },
            SaleSystemCode  = invoice.SaleSystemCode,
            IsQtyRegistration = false,
            RegistrationType = _translate.GetValue("ثبت با تسویه"),
            Items           = items,
            CorrespondentTitle       = request.CorrespondentTitle,
            CorrespondentTel         = request.CorrespondentTel,
            Number                   = request.Number,
            ProductDeliveryAddress   = request.ProductDeliveryAddress,
            Summary                  = request.Summary,
            IsShopMode               = true,
            IsReturnFromCanceled     = request.IsReturnFromCanceled,
            ReferenceCode            = invoice.ReferenceCode,
            RoundAmount              = request.RoundAmount.ToDecimal(0),
            RoundAmountBase          = roundingLimit,
            Out_DeletedProducts      = request.Out_DeletedProducts
        };
        // CompleteAsync is given the unit of work before the update is sent. The response's
        // message is the one returned at the end.
        var response = await _mediator.Send(await command.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()));
        // Copied back after sending so the caller can read the deleted products from the request.
        request.Out_DeletedProducts = command.Out_DeletedProducts;

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // A positive SaleModelCode in the request wins. A null or zero one falls back to the code
        // already stored on the invoice.
        short saleModelCode = request.SaleModelCode is > 0
            ? request.SaleModelCode.Value
            : await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(request.Serial, fiscalYear);

        // The sale model is checked only when all three hold: Meldevik login, Meldevik-system
        // invoice and a positive model code.
        if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Meldevik &&
            invoice.SaleSystemCode == ShopSystemType.Meldevik.ToInt(-1).ToLong(-1) &&
            saleModelCode > 0)
        {
            // The model must be among those valid for the current user. A code outside that list
            // is reported as no access.
            var saleModel = (await unitOfWork.SaleModelRepository.GetValidSaleModelByUserAsync(_tokenHelper.LoginInfo.UserCode)).ToList().FirstOrDefault(x => x.Code == saleModelCode);
            if (saleModel is null)
                throw new ApplicationException(_translate.GetValue("شما به این مدل فروش دسترسی ندارید"));

            // A null, zero or negative shopping center is rejected, because it is written to the
            // invoice with the model code.
            if (saleModel.ShoppingCenterCode is null or <= 0)
                throw new ApplicationException(_translate.GetValue("مرکز فروش برای مدل فروش انتخاب‌شده تعریف نشده است. لطفاً از تنظیمات یکپارچه، بخش خرید و فروش، تب مدل فروش وارد شده و مرکز فروش را مشخص کنید."));

            // Pre-invoices skip the payment method check but still get the model update.
            if (invoice.DocumentTypeParentCode != SaleDocumentTypeParent.PreInvoice.ToInt(-1))
                ValidateMeldevikPaymentMethods(saleModel, request.Settlements);
            await unitOfWork.BaseFactorRepository.UpdateSaleModelCodeAsync(request.Serial, fiscalYear, saleModelCode, saleModel.ShoppingCenterCode);
        }
        else if (request.SaleModelCode is > 0)
        {
            // In every other case the model code is written only when the request supplies a
            // positive one, and no shopping center is set.
            await unitOfWork.BaseFactorRepository.UpdateSaleModelCodeAsync(request.Serial, fiscalYear, request.SaleModelCode.Value);
        }

        // Runs every time, so an update with no settlements leaves the invoice with none.
        await _mediator.Send(new DeleteShopInvoiceSettlementCommand 
        {
            FiscalYear      = fiscalYear,
            InvoiceSerial   = request.Serial
        },cancellationToken);

        if (request.Settlements is not null && request.Settlements.Any())
        {
            // FiscalYear and SaleSystemCode are left unset. Its handler therefore takes the year
            // from the login's current year and the system code from the invoice. It deletes and
            // inserts each row again and repeats the Meldevik payment check.
            await _mediator.Send(new SettleShopInvoiceCommand
            {
                Serial = request.Serial,
                Details = request.Settlements
            }, cancellationToken);
        }

        // Data is always true here. Failures are raised as exceptions before this point.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = response.Message,
        };
    }

    /// <summary>
    /// Uses the same type rule as the settlement handler: a missing or non-positive Type counts as
    /// Cash, and a positive PosCode makes it Pos. For example, Type Cash with PosCode 3 is treated
    /// as Pos and needs CanPayByPos. The first row that is not allowed throws.
    /// </summary>
    private void ValidateMeldevikPaymentMethods(DTOs.Sale.SaleModel.SaleModelHeaderDto saleModel, IEnumerable<ShopInvoiceSettlementItemParamDto> settlements)
    {
        if (settlements is null || settlements.Any().Not())
            return;

        foreach (var settlement in settlements)
        {
            var type = settlement.Type is > 0 ? settlement.Type.Value : Domain.Enums.Sale.PosInvoiceSettlementType.Cash;
            if (settlement.PosCode is > 0)
                type = Domain.Enums.Sale.PosInvoiceSettlementType.Pos;

            if (type == Domain.Enums.Sale.PosInvoiceSettlementType.Cash && !saleModel.CanPayByCash)
                throw new ApplicationException(_translate.GetValue("ثبت نقدی در مدل فروش انتخابی مجاز نیست"));

            if (type == Domain.Enums.Sale.PosInvoiceSettlementType.Pos && !saleModel.CanPayByPos)
                throw new ApplicationException(_translate.GetValue("پرداخت با کارت‌خوان در مدل فروش انتخابی مجاز نیست"));
        }
    }

    /// <summary>
    /// Checks that the invoice date stays within its own fiscal year and returns that year's code.
    /// If the login's current year differs, it switches the current year first.
    /// </summary>
    private async Task<short> SetFiscalYearAsync(DateTime invoiceDate, short fiscalYearPrev)
    {
        var currentFiscalYear   = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // Only active years are considered, sorted with the highest code first. If ranges overlap,
        // the year with the higher code containing the date is chosen.
        var fiscalYears         = (await _mediator.Send(new GetAllFiscalYearQuery { Filter = "WHERE IsActive = 1", Sort = "Code DESC" })).Data.Result;
        // Zero is rejected here. The settlement handler, by contrast, treats zero as the login's
        // current year.
        if (fiscalYearPrev == 0)
            throw new ApplicationException(_translate.GetValue("سال مالی فاکتور وارد نشده"));
        if (fiscalYears.Any().Not())
            throw new ApplicationException(_translate.GetValue("هیچ سال مالی ای تعریف نشده"));

        var fiscalYear = fiscalYears.FirstOrDefault(x => x.FromDate <= invoiceDate && x.ToDate >= invoiceDate)?.Code;
        if (fiscalYear is null)
            throw new ApplicationException(_translate.GetValue("سال مالی متناسب با تاریخ فاکتور تعریف نشده"));

        // For example, FiscalYear 1402 with a date inside 1403's range throws, so dates cannot
        // move across years.
        if (fiscalYearPrev != fiscalYear)
            throw new ApplicationException(_translate.GetValue("امکان تغییر تاریخ فاکتور به سال بعد یا قبل وجود ندارد"));

        // Makes the current year match the invoice's year when they differ.
        if (currentFiscalYear != fiscalYear)
            await _mediator.Send(new ChangeCurrentFiscalYearCommand { Code = fiscalYear.Value });

        return fiscalYear.Value;
    }
}
