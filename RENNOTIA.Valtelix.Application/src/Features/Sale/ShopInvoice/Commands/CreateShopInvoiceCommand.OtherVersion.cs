/*
 * Accepts a shop-mode invoice request, checks it against the database, and turns it into a general
 * factor creation command and an optional settlement command, both sent through MediatR. The
 * validator checks that the document type, correspondent, store, products and currency exist, and
 * that a positive number is not already used. The handler may resolve a sale model and check
 * settlement payment types. It then picks the fiscal year from the invoice date, switching the
 * current year if needed, and copies the items into factor items. It sends the factor command, and
 * the serial that command returns is what settlements attach to and what the caller receives.
 */
using FluentValidation;
using Mapster;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices.IReports;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.Container.Queries;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Extensions;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

/// <summary>
/// Adds three codes to the shop invoice parameters. The parent code picks the document type and
/// scopes the number uniqueness check. The document type code only gates the sale-model branch in
/// the handler. The shop system code feeds the sale system and the uniqueness check.
/// </summary>
public class CreateShopInvoiceCommand : ShopInvoiceParamDto, IRequest<BaseCommandResponse<long>>
{
    public SaleDocumentTypeParent DocumentTypeParentCode { get; set; }
    public int DocumentTypeCode { get; set; }
    public ShopSystemType ShopSystemCode { get; set; }
}

public class CreateShopInvoiceCommandValidator : AbstractValidator<CreateShopInvoiceCommand>
{
    public CreateShopInvoiceCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        // Cascade Stop halts at the first failing check, so the existence query runs only for a
        // non-empty code. The last Must, which requires the output product factor parent, applies
        // only when the token reports exactly one related user code, because
        // ApplyConditionTo.CurrentValidator limits the When to that check alone.
        _ = RuleFor(x => x.DocumentTypeParentCode)
              .Cascade(CascadeMode.Stop)
              .NotEmpty().WithMessage(translate.GetValue("پارامتر «نوع فاکتور» نامعتبر است"))
              .MustAsync(async (r, DocumentTypeParentCode, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository
                              .IsExiteAsync(x => x.ParentCode == (short)r.DocumentTypeParentCode, cancellationToken))
              .WithMessage(translate.GetValue("نوع سند تعریف نشده است"))
              .Must((r, DocumentTypeParentCode)
                      => (DocumentTypeParent)r.DocumentTypeParentCode == DocumentTypeParent.OutputProductFactor)
              .WithMessage(translate.GetValue("کالا خواری فقط مخصوص فاکتور فروش می باشد")).When(x => tokenHelper.GetRelatedUserCodes().Count == 1, ApplyConditionTo.CurrentValidator);

        _ = RuleFor(x => x.CorrespondentCode)
              .Cascade(CascadeMode.Stop)
              .NotEmpty().WithMessage(translate.GetValue("پارامتر «طرف حساب» نامعتبر است"))
              .MustAsync(async (r, CorrespondentCode, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.IsExiteAsync(CorrespondentCode, cancellationToken))
              .WithMessage(translate.GetValue("طرف حساب تعریف نشده است"));

        // Uniqueness is scoped by fiscal year, number, parent code and shop system, and a number
        // of zero or less skips the check entirely.
        _ = RuleFor(x => x.Number)
              .MustAsync(async (r, Number, cancellationToken)
                      => !await unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.IsExiteAsync(r.FiscalYear, r.Number, r.DocumentTypeParentCode, r.ShopSystemCode, cancellationToken))
              .WithMessage(translate.GetValue("شماره تکراری می باشد"))
              .When(x => x.Number > 0);

        // r.StoreCode > 0 is false for a null code, so a missing or non-positive store fails the
        // rule before the repository is queried; StoreCode 3 passes only if store 3 exists.
        _ = RuleFor(x => x.StoreCode)
          .Cascade(CascadeMode.Stop)
          .MustAsync(async (r, Store, cancellationToken) => r.StoreCode > 0
              && await unitOfWorkContext.GetUnitOfWork().StoreRepository.IsExiteAsync(
                     new StoreDto { Code = r.StoreCode?.ToShort() ?? LoginInfo.Instance.SaleSetting.StoreCode }, cancellationToken))
          .WithMessage(translate.GetValue("انبار تعریف نشده است"));

        // Checked per item, so each unknown product code adds its own failure.
        _ = RuleForEach(x => x.Items)
              .MustAsync(async (r, ProductCode, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().ProductRepository
                              .IsExiteAsync(ProductCode.ProductCode, cancellationToken))
              .WithMessage(translate.GetValue("کالا تعریف نشده است"));

        // Sends the whole list of product codes in one repository call and passes when IsAny
        // judges the result non-empty.
        _ = RuleFor(x => x.Items)
              .MustAsync(async (r, item, cancellationToken) =>
              {
                  var result = await unitOfWorkContext.GetUnitOfWork().ProductRepository.GetValidProductForSaleCheck(item.Select(x => x.ProductCode).ToList());
                  if (result.IsAny())
                      return true;
                  return false;
              })
              .WithMessage(translate.GetValue("کالا مجاز به ثبت در سیستم فروشگاهی نمی باشد"));

        // The rule is keyed on CurrencyType but queries by CurrencyTypeCode, using the login's
        // base currency when no code is given.
        _ = RuleFor(x => x.CurrencyType)
              .MustAsync(async (r, CurrencyType, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository
                              .IsExiteAsync(new CurrencyTypeDto()
                              {
                                  Code = r.CurrencyTypeCode ?? LoginInfo.Instance.BaseCurrencyCode
                              }, cancellationToken))
              .WithMessage(translate.GetValue("ارز تعریف نشده است"));

    }
}

internal sealed class CreateShopInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, IMediator mediator)
    : IRequestHandler<CreateShopInvoiceCommand, BaseCommandResponse<long>>
{
    /// <summary>
    /// Document type codes that need sale model resolution and payment method checks when the Meldevik
    /// module and system are active.
    /// </summary>
    private static readonly HashSet<int> MeldevikSaleModelDocumentTypeCodes = new()
    {
        1,
        2,
        7,
        8,
        17
    };

    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly ITranslate _translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<long>> Handle(CreateShopInvoiceCommand request, CancellationToken cancellationToken)
    {
        // Stays null unless the sale-model branch below runs, and is passed unchanged as the
        // factor's shopping center.
        var calculatedShoppingCenterCode = (short?)null;
        // The sale model is resolved only in the Meldevik module, on the Meldevik system, and for a listed
        // document type. In every other case the shopping center stays null.
        if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Meldevik
            && request.ShopSystemCode == ShopSystemType.Meldevik
            && MeldevikSaleModelDocumentTypeCodes.Contains(request.DocumentTypeCode))
        {
            // Resolution may write a default SaleModelCode back into the request, and that updated
            // value is what the factor command receives below.
            var saleModel = await ResolveMeldevikSaleModelAsync(request);
            calculatedShoppingCenterCode = saleModel.ShoppingCenterCode;
            // Pre-invoices skip the payment-type checks, but their settlements are still sent
            // after the factor is created.
            if (request.DocumentTypeParentCode != SaleDocumentTypeParent.PreInvoice)
            {
                ValidateMeldevikPaymentMethods(saleModel, request.Settlements);
            }
        }

        // Runs before anything is created and may change the session's current fiscal year as a
        // side effect.
        var fiscalYear = await SetFiscalYearAsync(request.Date);
        // The document type is the top entry for the request's parent code, not a lookup by
        // DocumentTypeCode.
        var documentType = await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.GetTopByParentAsync((DocumentTypeParent)request.DocumentTypeParentCode);
        var factorItems = new List<FactorItemParamDto>();
        // The configured rounding limit becomes RoundAmountBase, with zero passed as the
        // conversion default.
        var roundingLimit = (await _mediator.Send(new GetKeyValueQuery { Key = "RoundingLimit" })).Data.ToDecimal(decimal.Zero);
        foreach (var item in request.Items)
        {
            factorItems.Add(new FactorItemParamDto
            {
                Index = item.Index,
                Product = new FactorItemProductParamDto { Code = item.ProductCode, Id = item.ProductId, PropertyCode = item.ProductPropertyCode },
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
                BaseCode = item.BaseCode
            });
        }

        // A null rate becomes 1, and a null currency code becomes the login's base currency. The
        // document type and shop system conversions are given -1 as their default.
        var createCommand = new CreateFactorCommand()
        {
            IsShopMode = true,
            Date = request.Date,
            Time = request.Time,
            FiscalYear = fiscalYear,
            CurrencyType = new CurrencyTypeDto { Code = request.CurrencyTypeCode ?? _tokenHelper.LoginInfo.BaseCurrencyCode },
            Correspondent = new CorrespondentDto { Code = request.CorrespondentCode },
            Store = new StoreDto { Code = request.StoreCode },
            CurrencyRate = request.CurrencyRate ?? 1m,
            DocumentType = new DocumentTypeDto { Code = documentType.Code.ToInt(-1) },
            SaleSystemCode = request.ShopSystemCode.ToInt(-1).ToLong(-1),
            IsQtyRegistration = false,
            RegistrationType = _translate.GetValue("ثبت با تسویه"),
            Items = factorItems,
            CorrespondentTitle = request.CorrespondentTitle,
            CorrespondentTel = request.CorrespondentTel,
            Number = request.Number,
            ProductDeliveryAddress = request.ProductDeliveryAddress,
            Summary = request.Summary,
            RoundAmount = request.RoundAmount.ToDecimal(decimal.Zero),
            RoundAmountBase = roundingLimit,
            SaleModelCode = request.SaleModelCode,
            ShoppingCenterCode = calculatedShoppingCenterCode
        };

        var response = await _mediator.Send(createCommand, cancellationToken);
        // Settlements go in a second request keyed by the serial the factor command returned in
        // Data. A null or empty list sends nothing, and the settlement response is discarded.
        if (request.Settlements != null && request.Settlements.Any())
        {
            _ = await _mediator.Send(new SettleShopInvoiceCommand
            {
                Serial = response.Data,
                Details = request.Settlements
            }, cancellationToken);
        }

        // The caller gets the factor command's serial and message, nothing from settlement.
        return new BaseCommandResponse<long>
        {
            Data = response.Data,
            Message = response.Message
        };
    }

    /// <summary>
    /// Loads the sale models valid for the logged-in user, and throws when there are none. A
    /// missing or non-positive SaleModelCode is filled in only when exactly one model exists; a
    /// single model with code 4 sets SaleModelCode to 4. Otherwise it throws. The chosen code must
    /// be among the user's models, and that model must have a positive shopping center code.
    /// </summary>
    private async Task<SaleModelHeaderDto> ResolveMeldevikSaleModelAsync(CreateShopInvoiceCommand request)
    {
        var models = (await _unitOfWorkContext.GetUnitOfWork()
            .SaleModelRepository.GetValidSaleModelByUserAsync(_tokenHelper.LoginInfo.UserCode)).ToList();

        if (models.Any().Not())
        {
            throw new ApplicationException(_translate.GetValue("شما به هیچ مدل فروش دسترسی ندارید"));
        }

        if (request.SaleModelCode is null || request.SaleModelCode <= 0)
        {
            if (models.Count == 1)
            {
                request.SaleModelCode = models[0].Code;
            }
            else
            {
                throw new ApplicationException(_translate.GetValue("مدل فروش را مشخص کنید"));
            }
        }

        var selectedModel = models.FirstOrDefault(x => x.Code == request.SaleModelCode);
        if (selectedModel == null)
        {
            throw new ApplicationException(_translate.GetValue("شما به این مدل فروش دسترسی ندارید"));
        }

        if (selectedModel.ShoppingCenterCode is null || selectedModel.ShoppingCenterCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("مرکز فروش برای مدل فروش انتخاب‌شده تعریف نشده است. لطفاً از تنظیمات یکپارچه، بخش خرید و فروش، تب مدل فروش وارد شده و مرکز فروش را مشخص کنید."));
        }

        return selectedModel;
    }

    /// <summary>
    /// Returns silently for null or empty settlements. Each settlement's type is cash when Type is
    /// null or not positive, and any positive PosCode forces the card-reader type, so Type cash
    /// with PosCode 2 is checked against CanPayByPos. Only those two types are checked.
    /// </summary>
    private void ValidateMeldevikPaymentMethods(SaleModelHeaderDto saleModel, IEnumerable<DTOs.Sale.ShopInvoice.ShopInvoiceSettlementItemParamDto>? settlements)
    {
        if (settlements is null || settlements.Any().Not())
        {
            return;
        }

        foreach (var settlement in settlements)
        {
            var type = settlement.Type > 0 ? settlement.Type.Value : RENNOTIA.Valtelix.Domain.Enums.Sale.PosInvoiceSettlementType.Cash;
            if (settlement.PosCode is > 0)
            {
                type = RENNOTIA.Valtelix.Domain.Enums.Sale.PosInvoiceSettlementType.Pos;
            }

            if (type == RENNOTIA.Valtelix.Domain.Enums.Sale.PosInvoiceSettlementType.Cash && !saleModel.CanPayByCash)
            {
                throw new ApplicationException(_translate.GetValue("ثبت نقدی در مدل فروش انتخابی مجاز نیست"));
            }

            if (type == RENNOTIA.Valtelix.Domain.Enums.Sale.PosInvoiceSettlementType.Pos && !saleModel.CanPayByPos)
            {
                throw new ApplicationException(_translate.GetValue("پرداخت با کارت‌خوان در مدل فروش انتخابی مجاز نیست"));
            }
        }
    }

    /// <summary>
    /// Reads the active fiscal years in descending code order and takes the first whose inclusive
    /// date range contains the invoice date, so with overlapping ranges the highest code wins. No
    /// active year, or no matching year, throws. When the match differs from the login's current
    /// year (read with -1 as default), a change command is sent before returning.
    /// </summary>
    private async Task<short> SetFiscalYearAsync(DateTime invoiceDate)
    {
        var currentFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        var fiscalYears = (await _mediator.Send(new GetAllFiscalYearQuery { Filter = "WHERE IsActive = 1", Sort = "Code DESC" })).Data.Result;
        if (fiscalYears.Any().Not())
        {
            throw new ApplicationException(_translate.GetValue("هیچ سال مالی ای تعریف نشده"));
        }

        var fiscalYear = fiscalYears.FirstOrDefault(x => x.FromDate <= invoiceDate && x.ToDate >= invoiceDate)?.Code;
        if (fiscalYear == null)
        {
            throw new ApplicationException(_translate.GetValue("سال مالی متناسب با تاریخ فاکتور تعریف نشده"));

        }

        if (currentFiscalYear != fiscalYear)
        {
            _ = await _mediator.Send(new ChangeCurrentFiscalYearCommand { Code = fiscalYear.Value });
        }

        return fiscalYear.Value;

    }


}

/// <summary>
/// Registers no mappings.
/// </summary>
internal class CreateShopInvoiceCommandProfile : MapsterProfile
{
    public CreateShopInvoiceCommandProfile()
    {

    }
}

public class CreateShopInvoiceCommandCustomMapper(IConfiguration configuration, IReportRunnerService reportRunnerService)
    : MapsterTypeAdapterConfigurationHandler<CreateShopInvoiceCommand, BaseCommandResponse<long>>(configuration, reportRunnerService)
{
    /// <summary>
    /// A fresh default mapping with no custom rules.
    /// </summary>
    public override TypeAdapterConfig Configurations => TypeAdapterConfig<CreateShopInvoiceCommand, BaseCommandResponse<long>>
              .NewConfig();

    /// <summary>
    /// No reports are attached to this request.
    /// </summary>
    protected override IEnumerable<ReportConfig>? BuildReports() => null;
}
