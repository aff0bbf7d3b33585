/*
 * Creates a sale or warehouse factor (a header with items and item modifiers) from a
 * CreateFactorCommand and saves it through the unit of work's BaseFactorRepository. After the save
 * it runs a fixed sequence of follow-up steps: an inverse quantity-only document for warehouse
 * transfers out, an accounting document built from computed articles, stock and tracking checks
 * that throw ApplicationException, optional certification, an optional robot user task, and a log
 * entry. Settings are read with GetKeyValueQuery over MediatR, and ledger accounts are resolved
 * with GetAccountQuery. Separate calculators build the services, goods, discount, tax, toll and
 * rounding articles, and a final article against the correspondent's account balances debits
 * against credits. The handler returns the new serial together with the collected success
 * messages.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Base;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.General;
using DocumentType = RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

/// <summary>
/// هندلر ایجاد فاکتور / سند پایه
/// </summary>
internal sealed class CreateFactorCommandHandler : IRequestHandler<CreateFactorCommand, BaseCommandResponse<long>>
{
    /// <summary>
    /// These dependencies are set only in the constructor. Each method asks _unitOfWorkContext for
    /// a unit of work when it needs one instead of keeping one in a field.
    /// </summary>
    private IUnitOfWorkContext _unitOfWorkContext;
    private IMediator _mediator;
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;

    public CreateFactorCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator,
                                      ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    /// <summary>
    /// Returns the serial of the saved factor in Data. Message holds the success messages joined
    /// with "&lt;br /&gt;"; an inverse transfer document's message, when there is one, comes before
    /// the main document's message. Any ApplicationException raised by a later step reaches the
    /// caller after the factor has already been inserted.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(CreateFactorCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // UserCode is converted with -1 as the fallback value. The result is stored on the header
        // and passed to the robot task as the event user.
        var issuerUserCode = _tokenHelper.LoginInfo.UserCode.ToInt(-1);
        var deviceType = _tokenHelper.LoginInfo.RegistrationSystem.DeviceType.ToString();
        var userName = _tokenHelper.LoginInfo.UserName;
        // Sale document types tag the accounting document with the Sale module, and every other
        // type uses WareHouse. The same choice selects which summary text the accounting document
        // gets.
        var issuerSystem = request.DocumentType.IsSale ? SystemModule.Sale : SystemModule.WareHouse;

        // The DefaultCustomer setting is used only to decide whether the free-text
        // CorrespondentTitle from the request is kept. The title is kept only when the chosen
        // correspondent is this default one; otherwise it is cleared before the header is built.
        var defaultCorrespondent = await _mediator.Send(new GetKeyValueQuery { Key = "DefaultCustomer" }, cancellationToken);
        var defaultCorrespondentCode = defaultCorrespondent.Data.ToLong(-1);

        // The TaxCodeing setting is used only as the comparison taxCodeing == 2. That boolean is
        // passed to GetMaxNumberAsync here and again when the inverse transfer document is
        // numbered.
        var taxCodeingResponse = await _mediator.Send(new GetKeyValueQuery { Key = "TaxCodeing" }, cancellationToken);
        var taxCodeing = taxCodeingResponse.Data.ToInt(-1);

        // Collects the user-facing success messages in the order the documents are created.
        var messages = new List<string>();

        // ---------------------- RIZ FACTOR -------------------------
        // -----------------------------------------------------------

        // 1. داده‌های اصلی هدر فاکتور و ایجاد سربرگ
        if (request.Correspondent.Code != defaultCorrespondentCode)
            request.CorrespondentTitle = null;

        // A taxpayers id is looked up only for return-sale documents that have at least one item
        // with a positive BaseCode. The repository receives just those base item codes. Items
        // without a base reference are ignored, and taxPayersId stays null for every other
        // document type.
        string? taxPayersId = null;
        if (request.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnSale && request.Items.Any(x => x.BaseCode.HasValue && x.BaseCode.Value > 0))
        {
            var codes = request.Items.Where(x => x.BaseCode.HasValue && x.BaseCode.Value > 0).Select(x => x.BaseCode!.Value);
            taxPayersId = await unitOfWork.BaseFactorRepository.GetTaxPayersIdByItemCodeAsync(codes);
        }

        // A missing, non-numeric or non-positive Number is replaced with the next number for this
        // fiscal year and document type. For example, a Number of "0" converts to 0 and gets
        // generated. Because request.Number itself is overwritten, GetSummary and the balancing
        // article's summary later show the generated number.
        if (request.Number.ToLong(-1) <= 0)
        {
            request.Number = await unitOfWork.BaseFactorRepository.GetMaxNumberAsync(request.FiscalYear, request.DocumentType.Code, taxCodeing == 2);
        }

        // The header takes its direction from the document type's StateInOut. The login user name
        // is stored in deliveryAddress. toStoreCode is kept only for WareHouseTransferOut
        // documents, and CreateInverseDocumentAsync later reads it as the destination store.
        var entity = new FactorHeaderBase(request.FiscalYear, request.Date, request.Time, request.DocumentType.Code, (int)request.DocumentType.StateInOut,
            request.Serial, request.Number, request.CurrencyType.Code, request.CurrencyRate, request.Correspondent.Code, request.CorrespondentTitle,
            request.CorrespondentTel, request.Summary, request.ProductDeliveryAddress, deliveryAddress: userName, shoppingCenterCode: request.ShoppingCenterCode,
            correspondent2Code: request.Correspondent2Code, referenceCode: request.ReferenceCode, posCashDeskCode: request.PosCashDeskCode,
            issuserUserCode: issuerUserCode, saleSystemCode: request.SaleSystemCode, deviceName: deviceType, isQuantity: request.IsQtyRegistration,
            registrationType: request.RegistrationType, taxPayersId: taxPayersId,
            toStoreCode: request.DocumentType.ParentCode == (int)DocumentTypeParent.WareHouseTransferOut ? request.ToStoreCode : null,
            orderingChannelCode: request.OrderingChannelCode,
            saleModelCode: request.SaleModelCode,
            requestedRegistrationTime: null,
            roundAmount: request.RoundAmount,
            roundAmountBase: request.RoundAmountBase
        );

        // Items are added in request order with the Index each item carries.
        foreach (var item in request.Items)
        {
            // Each item's store falls back to the header store and then to 0. The modifier names
            // are joined with commas into one text, or null when the item has no modifiers.
            // AddItem returns the created item, and the modifiers are attached to that item.
            var factorItem = entity.AddItem(
                item.Product.Code,
                item.Product.PropertyCode,
                item.ProductSerialNumber,
                item.ProductExpireDate,
                item.ProductTrackingCode,
                item.ProductTrackingDate,
                item.Product.TrackingState,
                item.UnitCode,
                item.Qty,
                item.QtyInMainUnit,
                item.SumPrice,
                item.Discount,
                item.Tax,
                item.Toll,
                item.Index,
                item.BaseCode,
                item.StoreCode ?? request.Store?.Code ?? 0,
                item.Summary,
                null,
                item.Product.Name,
                item.Modifiers == null || !item.Modifiers.Any() ? null : item.Modifiers?.Select(x => x.Name)?.Join(","),
                item.SummeryRiz01
            );

            // Each modifier is attached to its own factor item with its code and price, separately
            // from the joined-name text passed above.
            if (item.Modifiers is not null)
            {
                foreach (var modifier in item.Modifiers)
                {
                    factorItem.AddModifier(modifier.Code, modifier.Price);
                }
            }
        }

        // The insert has to come before every later step. The inverse document, services amount,
        // negative-stock checks, certification, robot task and log all look up the saved factor by
        // its serial and fiscal year.
        await unitOfWork.BaseFactorRepository.InsertAsync(entity);
        // Copies the serial assigned on insert back into the request, so GetSummary and the
        // balancing article's summary can include it.
        request.Serial = entity.Serial;

        // A transfer out also creates the receiving-side document in the destination store. Its
        // success message is added ahead of the main document's message.
        if (request.DocumentType.ParentCode == (int)DocumentTypeParent.WareHouseTransferOut)
        {
            var inverseMessage = await CreateInverseDocumentAsync(entity, taxCodeing, request.CurrencyType.Code, request.CurrencyRate);
            messages.Add(inverseMessage);
        }

        // ---------------------- ACCOUNTING DOCUMENT -------------------------
        // --------------------------------------------------------------------

        // 1. داده‌های اصلی حسابداری
        if (request.IsShopMode == false && request.IsQtyRegistration == false && request.DocumentType.IsDocumentable)
        {
            // An accounting document is created only outside shop mode, for amount-based (not
            // quantity) registrations, and for document types marked documentable.
            var sourceDocumentArticles = await CalculateAccArticles(request, entity.Serial, request.FiscalYear);

            // WithNextNumbersAsync completes the command before it is sent. The articles are
            // ordered by Credit ascending and then by subsidiary code, so the zero-credit debit
            // lines come first. The number returned in Data is written back onto the factor, with
            // -1 as the fallback value.
            var accountingCreationResponse = await _mediator.Send(await new CreateDocumentCommand
            {
                IssuerSystem = issuerSystem,
                Items = sourceDocumentArticles.OrderBy(x => x.Credit).ThenBy(x => x.Account.SubsidiaryCode),
                Date = request.Date,
                FiscalYear = request.FiscalYear,
                Summary = issuerSystem == SystemModule.WareHouse ?
                    _translate.GetValue("صادرشده از سیستم خرید فروش و انبار") :
                    _translate.GetValue("صادره از سیستم خرید و فروش")
            }.WithNextNumbersAsync(_mediator, cancellationToken), cancellationToken);

            // بروزرسانی شماره سند حسابداری در فاکتور
            await unitOfWork.BaseFactorRepository.UpdateAccDocumentNumberAsync(entity.Serial, entity.FiscalYear, accountingCreationResponse.Data.ToLong(-1));
        }

        // ---------------------- WAREHOUSE DOCUMENT -------------------------
        // -------------------------------------------------------------------
        if (request.IsShopMode == false && request.DocumentType.IsInventoryEffectable && request.DocumentType.StateInOut == Enums.Sale.DocumentType.StateInOut.Out)
        {
            // The stock check runs only outside shop mode, for outgoing document types that affect
            // inventory, and only when the AnbarAllowNegative setting is false.
            var negativeRemainedResponse = await _mediator.Send(new GetKeyValueQuery { Key = "AnbarAllowNegative" }, cancellationToken);

            if (negativeRemainedResponse.Data.ToBool() == false)
            {
                var negativeRemainedMessages = new List<string>();
                // Only non-service items are checked, grouped by the item store or else the header
                // store. Groups whose key is null or not positive are skipped entirely.
                foreach (var item in request.Items.Where(x => x.Product.IsServices == false).GroupBy(x => x.StoreCode ?? request.Store?.Code))
                {
                    if (item.Key.HasValue && item.Key.Value > 0)
                    {
                        var storeCode = item.Key.Value;
                        var itemsNegative = item.ToList();
                        foreach (var i in itemsNegative)
                        {
                            // Runs one repository query per item, using the item's product,
                            // property and serial number and the factor date. Any returned row
                            // means that item would leave the store short.
                            var any = (await unitOfWork.BaseFactorRepository.GetNegativeRemainedProducts(entity.FiscalYear, storeCode, i.Product.Code, i.Product.PropertyCode, i.ProductSerialNumber, entity.Date)).Any();

                            if (any)
                            {
                                // The store name is loaded only for the items that fail the check,
                                // so it can be shown in the message.
                                var storeName = (await unitOfWork.StoreRepository.GetAsync(storeCode)).Name;
                                negativeRemainedMessages.Add(string.Format(_translate.GetValue("موجودی کالای {0} درانبار {1} درتاریخ {2} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید"),
                                    i.Product.Name, //0
                                    storeName, //1
                                    $"{entity.Date.GetSystemDate()} {entity.Time}" //2
                                ));
                            }
                        }
                    }
                }

                // All shortages are collected first and then thrown together as one exception,
                // with one message per line. The user therefore sees every short item at once
                // instead of only the first one.
                if (negativeRemainedMessages.Count > 0)
                {
                    throw new ApplicationException(negativeRemainedMessages.Join("\n"));
                }
            }
        }

        // Runs for every saved factor, whatever the mode or direction, to check the tracking data
        // of its items. Only the first offending row is reported, using its product name and
        // serial number.
        var negativeStatedProduct = await unitOfWork.BaseFactorRepository.GetNegativeRemainedStatedProducts(entity.Serial, entity.FiscalYear, null);
        if (negativeStatedProduct.Any())
        {
            var productName = negativeStatedProduct.First().ProductName;
            var productSerial = negativeStatedProduct.First().ProductSerialNumber;
            throw new ApplicationException(string.Format(_translate.GetValue("عوامل رهگیری برای کالای {0} و سریال یا پارت {1} نامعتبر است"),
                productName,
                productSerial
            ));
        }

        // ---------------------- AUTO GATE -------------------------
        // ----------------------------------------------------------

        var autoGateeResponse = await _mediator.Send(new GetKeyValueQuery { Key = "AnbarAutoGateeSanad" }, cancellationToken);
        // The factor is marked certained only when the AnbarAutoGateeSanad setting is true and the
        // request also asks for it.
        if (autoGateeResponse.Data.ToBool() == true && request.IsCertained == true)
        {
            await unitOfWork.BaseFactorRepository.UpdateCertainedStateAsync(entity.Serial, entity.FiscalYear, true);
        }

        // The robot task runs only when the request flag is exactly true.
        if (request.IsExecuteValtelixRobot == true)
        {
            await ExecuteValtelixRobotAsync(request, issuerUserCode, entity.Serial);
        }

        // The log key is "FiscalYear;Serial", which identifies the saved factor.
        await unitOfWork.BaseFactorRepository.InsertLogAsync($"{_translate.GetValue("ثبت")} {request.DocumentType.Name} WAV2", "Ins", $"{entity.FiscalYear};{entity.Serial}");

        // Uses entity.Number, so the message shows the generated number when one was assigned.
        messages.Add(string.Format(_translate.GetValue("سند {0} به شماره {1} با موفقیت ایجاد شد"), request.DocumentType.Name, entity.Number));

        return new BaseCommandResponse<long>
        {
            Data = entity.Serial,
            Message = messages.Join(@"<br />")
        };
    }

    /// <summary>
    /// ایجاد سند معکوس برای عملیات انتقال بین انبار
    /// </summary>
    private async Task<string> CreateInverseDocumentAsync(FactorHeaderBase entity, int taxCodeing, long currencyTypeCode, decimal currencyRate)
    {
        // Builds a quantity-only copy of a transfer-out factor under the document type named by a
        // setting. All amounts are zero, and every item is placed in the source header's
        // destination store. Returns the success message for the new document.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The counterpart document type comes from the AnbarSanadMoadelEnteghalAnbar setting. The
        // method throws if the setting is missing or not positive, and also if no document type
        // with that code exists.
        var sourceDocumentTypeResponse = await _mediator.Send(new GetKeyValueQuery { Key = "AnbarSanadMoadelEnteghalAnbar" });
        var sourceDocumentTypeCode = sourceDocumentTypeResponse.Data.ToInt(-1);

        if (sourceDocumentTypeCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("نوع سند مقابل برای عملیات انتقال بین انبار تنظیم نشده است"));
        }

        var documentType = await unitOfWork.DocumentTypeRepository.GetAsync(sourceDocumentTypeCode);
        if (documentType is null)
        {
            throw new ApplicationException(_translate.GetValue("نوع سند مقابل برای عملیات انتقال بین انبار نامعتبر است"));
        }

        // The inverse document is dated 10 seconds after the source. Its time is derived from that
        // shifted date, not copied from the request's time.
        var inverseDocumentDate = entity.Date.AddSeconds(10);

        // The inverse document draws its number from the sequence of its own document type, using
        // the same TaxCodeing flag as the main document.
        var inverseDocumentItemNumber = await unitOfWork.BaseFactorRepository.GetMaxNumberAsync(entity.FiscalYear, sourceDocumentTypeCode, taxCodeing == 2);

        // A null serial is passed here, unlike the main document, which takes request.Serial.
        // Direction comes from the configured document type, while the correspondent, summary,
        // addresses, user and device are copied from the source. Rounding amounts are zero, and
        // shopping center, POS, ordering channel and sale model are left empty.
        var inverseEntity = new FactorHeaderBase(entity.FiscalYear,
            inverseDocumentDate,
            inverseDocumentDate.GetFullTime(),
            sourceDocumentTypeCode,
            (int)documentType!.StateInOut,
            null,
            inverseDocumentItemNumber,
            currencyTypeCode,
            currencyRate,
            entity.CorrespondentCode,
            entity.CorrespondentTitle,
            entity.CorrespondentTel,
            entity.Summary,
            entity.ProductDeliveryAddress,
            entity.DeliveryAddress,
            shoppingCenterCode: null,
            correspondent2Code: entity.Correspondent2Code,
            referenceCode: entity.ReferenceCode,
            posCashDeskCode: null,
            issuserUserCode: entity.IssuerUserCode,
            saleSystemCode: entity.SaleSystemCode,
            deviceName: entity.DeviceName,
            isQuantity: true,
            registrationType: "ثبت تعدادی",
            taxPayersId: null,
            toStoreCode: null,
            orderingChannelCode: null,
            saleModelCode: null,
            requestedRegistrationTime: null,
            roundAmount: decimal.Zero,
            roundAmountBase: decimal.Zero
        );

        // Items are read back from the saved source factor, so they carry their stored codes
        // rather than the request objects.
        var items = (await unitOfWork.BaseFactorRepository.GetAllItemsBySerialAsync(entity.Serial, entity.FiscalYear)).Result;
        // Item indexes are renumbered from 1 in the order the repository returns the items.
        var i = 1;

        foreach (var item in items)
        {
            // Prices, discount, tax and toll are all zero. BaseCode is set to the source item's
            // Code, which links each inverse item to the item it came from. The store is the
            // source header's ToStoreCode for every item.
            inverseEntity.AddItem(
                item.ProductCode,
                item.ProductPropertyCode,
                item.ProductSerialNumber,
                item.ExpireDate,
                item.TrackingCode,
                item.TrackingDate,
                item.ProductTrackingState,
                item.UnitCode,
                item.Qty,
                item.QtyInMainUnit,
                decimal.Zero,
                decimal.Zero,
                decimal.Zero,
                decimal.Zero,
                i,
                item.Code,
                entity.ToStoreCode!.Value,
                item.Summary
            );
            i++;
        }

        await unitOfWork.BaseFactorRepository.InsertAsync(inverseEntity);
        // The message uses the inverse document type's name and its generated number.
        return string.Format(_translate.GetValue("سند {0} به شماره {1} با موفقیت ایجاد شد"), documentType.Name, inverseEntity.Number);
    }

    /// <summary>
    /// Builds the accounting articles in a fixed order: services, goods, discount, tax, toll,
    /// rounding, and finally a balancing correspondent article when debits and credits differ. Each
    /// calculator skips or throws on its own conditions.
    /// </summary>
    private async Task<List<DocumentItemParamDto>> CalculateAccArticles(CreateFactorCommand request, long serial, short fiscalYear)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // RoundingLimit falls back to -1 and AllowRoundingLimit falls back to 0, so when either
        // setting is missing the checks below treat rounding as not allowed.
        var limitRoundResponse = await _mediator.Send(new GetKeyValueQuery { Key = "RoundingLimit" });
        var limitRound = limitRoundResponse.Data.ToDecimal(-1);

        var allowRoundResponse = await _mediator.Send(new GetKeyValueQuery { Key = "AllowRoundingLimit" });
        var allowRound = allowRoundResponse.Data.ToInt(0);

        if (request.RoundValue.ToStringEmpty().Length > limitRound && allowRound == 1 && limitRound > 0)
        {
            throw new ApplicationException(_translate.GetValue("مبلغ مانده بیشتر از سقف مبلغ روند فاکتور است"));
        }

        // A positive round value is rejected when rounding is not enabled in the settings.
        if (request.RoundValue > 0 && allowRound == 0)
        {
            throw new ApplicationException(_translate.GetValue("امکان ثبت مبلغ رند وجود ندارد. لطفا در قسمت تنظیمات، این امکان را فعال نمایید"));
        }

        // The same list of detail codes is passed as FourthLevelAccountCodes to every account
        // lookup.
        var detailAccounts = await GetDetailAccountsAsync(request);
        var articles = new List<DocumentItemParamDto>();
        // The services total is read from the saved factor. When it is positive, service articles
        // are built per service product, and the total is also subtracted from the goods total in
        // the single-article goods path.
        var servicesAmount = await unitOfWork.BaseFactorRepository.GetServicesAmount(serial, fiscalYear);

        if (servicesAmount > 0)
        {
            var serviceArticles = await CalculateServicesArticlesAsync(request, detailAccounts, serial, fiscalYear);
            if (serviceArticles.Count > 0)
            {
                articles.AddRange(serviceArticles);
            }
        }

        var buySaleArticles = await CalculateBuySaleArticlesAsync(request, detailAccounts, servicesAmount);
        if (buySaleArticles.Count > 0)
        {
            articles.AddRange(buySaleArticles);
        }

        var discountArticle = await CalculateDiscountArticleAsync(request, detailAccounts);
        if (discountArticle is not null)
        {
            articles.Add(discountArticle);
        }

        var taxArticle = await CalculateTaxArticleAsync(request, detailAccounts);
        if (taxArticle is not null)
        {
            articles.Add(taxArticle);
        }

        var tollArticle = await CalculateTollArticleAsync(request, detailAccounts);
        if (tollArticle is not null)
        {
            articles.Add(tollArticle);
        }

        var roundArticle = await CalculateRoundArticleAsync(request, detailAccounts);
        if (roundArticle is not null)
        {
            articles.Add(roundArticle);
        }

        // Remained is total debit minus total credit. Example for an outgoing sale: goods credit
        // 1000, tax credit 90, discount debit 50 gives 50 − 1090 = −1040.
        // CalculateDebitCreditArticleAsync then posts a debit of 1040 to the correspondent.
        var remained = articles.Sum(X => X.Debit ?? 0) - articles.Sum(X => X.Credit ?? 0);
        // The currency difference is computed the same way and gives the balancing article its
        // currency amount.
        var remainedCurrency = articles.Sum(X => X.CurrencyDebit ?? 0) - articles.Sum(X => X.CurrencyCredit ?? 0);
        // No balancing article is added when the articles already balance.
        if (remained != 0)
        {
            var remainedArticle = await CalculateDebitCreditArticleAsync(request, detailAccounts, remained, remainedCurrency);
            if (remainedArticle is not null)
            {
                articles.Add(remainedArticle);
            }
        }

        return articles;
    }

    /// <summary>
    /// Creates one article per service product on the saved factor. Sale-side accounts are used for
    /// outgoing documents and purchase-side accounts for incoming ones. Any code the product lacks
    /// is filled from a LinkHesab setting whose Description names the slot.
    /// </summary>
    private async Task<List<DocumentItemParamDto>> CalculateServicesArticlesAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts, long serial, short fiscalYear)
    {
        var products = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetServiceProducts(serial, fiscalYear);
        var result = new List<DocumentItemParamDto>();

        // These codes are reassigned in each iteration by the In branch or the Out branch below.
        long? subsidiaryAccountCode = null;
        long? detailAccountCode = null;
        long? costCenterAccountCode = null;
        long? projectAccountCode = null;

        foreach (var product in products)
        {
            if (request.DocumentType.StateInOut == DocumentType.StateInOut.Out)
            {
                subsidiaryAccountCode = product.ProductSaleSubsidiaryAccountCode;

                if (subsidiaryAccountCode is null)
                {
                    subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "MoainService" })).Data.ToLong(-1);
                }

                detailAccountCode = product.ProductSaleDetailAccountCode;
                if (detailAccountCode is null)
                {
                    detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "TafsilService" })).Data.ToLong(-1);
                }

                costCenterAccountCode = product.ProductSaleCostCenterAccountCode;
                if (costCenterAccountCode is null)
                {
                    costCenterAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "CostCenterService" })).Data.ToLong(-1);
                }

                projectAccountCode = product.ProductSaleProjectAccountCode;
                if (projectAccountCode is null)
                {
                    projectAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "ProjectService" })).Data.ToLong(-1);
                }
            }

            if (request.DocumentType.StateInOut == DocumentType.StateInOut.In)
            {
                subsidiaryAccountCode = product.ProductPurchaseSubsidiaryAccountCode;

                if (subsidiaryAccountCode is null)
                {
                    subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "PurchaseMoainService" })).Data.ToLong(-1);
                }

                detailAccountCode = product.ProductPurchaseDetailAccountCode;
                if (detailAccountCode is null)
                {
                    detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "PurchaseTafsilService" })).Data.ToLong(-1);
                }

                costCenterAccountCode = product.ProductPurchaseCostCenterAccountCode;
                if (costCenterAccountCode is null)
                {
                    costCenterAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "PurchaseCostCenterService" })).Data.ToLong(-1);
                }

                projectAccountCode = product.ProductPurchaseProjectAccountCode;
                if (projectAccountCode is null)
                {
                    projectAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "PurchaseProjectService" })).Data.ToLong(-1);
                }
            }

            // A subsidiary account is required. A missing setting converts to -1, and the method
            // throws with the product name.
            if (subsidiaryAccountCode.ToLong(-1) <= 0)
            {
                throw new ApplicationException(string.Format(_translate.GetValue("برای کالای {0} حساب معین خدمات کالا درست تنظیم نشده از قسمت خرید و فروش خدمات حساب مربوطه را تنظیم کنید"), product.ProductName));
            }

            // Detail, cost center and project codes that are not positive, including a -1 from a
            // missing setting, are sent as null so the lookup ignores them.
            var account = await _mediator.Send(new GetAccountQuery
            {
                SubsidiaryAccountCode = subsidiaryAccountCode!.Value,
                DetailAccountCode = detailAccountCode > 0 ? detailAccountCode : null,
                CostCenterAccountCode = costCenterAccountCode > 0 ? costCenterAccountCode : null,
                ProjectAccountCode = projectAccountCode > 0 ? projectAccountCode : null,
                FourthLevelAccountCodes = detailAccounts
            });

            // Currency amounts are filled only when the document currency differs from the login's
            // base currency; otherwise they are 0.
            var currencyDebit = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? product.SumPriceCurrency : 0;

            // Services go on the debit side for incoming documents and on the credit side for
            // outgoing ones. The amount is the product's SumPrice as the repository returns it.
            result.Add(new DocumentItemParamDto
            {
                Account = new()
                {
                    SubsidiaryCode = account.Data.SubsidiaryCode,
                    DetailCode = account.Data.DetailCode,
                    ProjectCode = account.Data.ProjectCode,
                    CostCenterCode = account.Data.CostCenterCode
                },
                Debit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? product.SumPrice : 0,
                Credit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? product.SumPrice : 0,
                Summary = _translate.GetValue("بابت خدمات") + " " + GetSummary(request),
                CurrencyTypeCode = request.CurrencyType.Code,
                ReferenceTable = "RizFactor",
                CurrencyDebit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? currencyDebit : 0,
                CurrencyCredit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? currencyDebit : 0
            });
        }

        return result;
    }

    /// <summary>
    /// Returns the goods articles. For incoming purchases that have no header store, and whose
    /// inventory subsidiary is linked to fourth-level detail accounts, it posts one debit per
    /// warehouse. In every other case it posts a single article for the whole goods total.
    /// </summary>
    private async Task<List<DocumentItemParamDto>> CalculateBuySaleArticlesAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts, decimal servicesAmount)
    {
        // The per-warehouse path applies only to incoming documents that are neither return sale
        // nor TaxPayersSaleCancel and whose header store is missing or not positive.
        if (request.DocumentType.StateInOut == DocumentType.StateInOut.In && request.DocumentType.ParentCode != (int)DocumentTypeParent.ReturnSale && request.DocumentType.ParentCode != (int)DocumentTypeParent.TaxPayersSaleCancel &&
            (request.Store?.Code ?? 0L) <= 0)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var inventorySubsidiaryAccountCode = request.DocumentType.InventorySubsidiaryAccountCode.ToLong(-1);
            var linkedDetailAccounts = await unitOfWork.SubsidiaryAccountRepository.GetAllLinkedDetailAccount(inventorySubsidiaryAccountCode);

            // Only when the inventory subsidiary has a linked DetailAccount4-level account does
            // the per-warehouse split happen. Otherwise execution falls through to the
            // single-article path below.
            if (linkedDetailAccounts.Any(x => x.Level == DetailAccountLevel.DetailAccount4))
            {
                var articlesByWarehouse = new List<DocumentItemParamDto>();

                // Service items are filtered out here rather than subtracting servicesAmount, and
                // items without a store are grouped under key 0.
                var groups = request.Items.Where(x => x.Product.IsServices == false).GroupBy(x => x.StoreCode ?? 0);
                foreach (var group in groups)
                {
                    // The amount is converted to base currency. Example: items of 100 and 50 at a
                    // rate of 3 give 450 for that store.
                    var debitPerWarehouse = group.Sum(x => x.SumPrice * request.CurrencyRate);
                    if (debitPerWarehouse <= 0)
                    {
                        // Stores with a zero or negative total get no article.
                        continue;
                    }

                    var currencyDebitPerWarehouse = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? group.Sum(x => x.SumPrice) : 0;

                    // A positive store detail account is used twice: it is appended to the
                    // fourth-level codes and also used as the article's detail code. Otherwise the
                    // document type's inventory detail account is used as the detail code.
                    long storeDetailAccountCode = 0;
                    if (group.Key > 0)
                    {
                        var store = await unitOfWork.StoreRepository.GetAsync(group.Key);
                        storeDetailAccountCode = store?.DetailAccountCode.ToLong(-1) ?? 0;
                    }

                    var newDetailAccounts = detailAccounts.Append(storeDetailAccountCode > 0 ? storeDetailAccountCode : (long?)null);

                    articlesByWarehouse.Add(await CreateBuySaleArticleAsync(request, newDetailAccounts, inventorySubsidiaryAccountCode,
                        storeDetailAccountCode > 0 ? storeDetailAccountCode : request.DocumentType.InventoryDetailAccountCode.ToLong(-1),
                        debitPerWarehouse, 0, currencyDebitPerWarehouse));
                }

                // Returning here bypasses the single-article code below, so these per-store debits
                // are the only goods articles.
                return articlesByWarehouse;
            }
        }

        // The goods total is the converted item total minus the services already posted. Example:
        // items totalling 1000 at rate 1 with 200 in services give 800.
        var sumPrice = request.Items.Sum(x => x.SumPrice * request.CurrencyRate) - servicesAmount;
        var sumPriceCurrency = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? request.Items.Sum(x => x.SumPrice) - servicesAmount : 0;

        // Returns an empty list when nothing is left to post, for example when every item is a
        // service.
        if (sumPrice <= 0)
        {
            return new List<DocumentItemParamDto>();
        }

        long subsidiaryAccountCode = 0;
        long detailAccountCode = 0;
        decimal debit = 0;
        decimal credit = 0;

        // Incoming return-sale and TaxPayersSaleCancel documents post to the type's in/out
        // accounts, and other incoming documents post to its inventory accounts. In both cases the
        // amount goes on the debit side.
        if (request.DocumentType.StateInOut == DocumentType.StateInOut.In)
        {
            if (request.DocumentType.ParentCode is (int)DocumentTypeParent.ReturnSale or (int)DocumentTypeParent.TaxPayersSaleCancel)
            {
                subsidiaryAccountCode = request.DocumentType.InOutSubsidiaryAccountCode.ToLong(-1);
                detailAccountCode = request.DocumentType.InOutDetailAccountCode.ToLong(-1);
            }
            else
            {
                subsidiaryAccountCode = request.DocumentType.InventorySubsidiaryAccountCode.ToLong(-1);
                detailAccountCode = request.DocumentType.InventoryDetailAccountCode.ToLong(-1);
            }

            debit = sumPrice;
            credit = 0;
        }

        // Outgoing documents require the in/out subsidiary account and credit it with the goods
        // total.
        if (request.DocumentType.StateInOut == DocumentType.StateInOut.Out)
        {
            if (request.DocumentType.InOutSubsidiaryAccountCode.ToLong(-1) <= 0)
            {
                throw new ApplicationException(string.Format(_translate.GetValue("سرفصل فروش کالا برای نوع سند {0} درست معرفی نشده است برای ثبت سند از قسمت انواع حواله نسبت به معرفی آن اقدام نمایید"), request.DocumentType.Name));
            }

            subsidiaryAccountCode = request.DocumentType.InOutSubsidiaryAccountCode.ToLong(-1);
            detailAccountCode = request.DocumentType.InOutDetailAccountCode.ToLong(-1);
            debit = 0;
            credit = sumPrice;
        }

        var result = new List<DocumentItemParamDto>();
        // Wraps the single goods article in a list so both paths return the same type.
        result.Add(await CreateBuySaleArticleAsync(request, detailAccounts, subsidiaryAccountCode, detailAccountCode, debit, credit, sumPriceCurrency));

        return result;
    }

    /// <summary>
    /// Resolves the account and builds one goods article. The currency amount is placed on
    /// whichever side carries a positive amount.
    /// </summary>
    private async Task<DocumentItemParamDto> CreateBuySaleArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts,
        long subsidiaryAccountCode, long detailAccountCode, decimal debit, decimal credit, decimal sumPriceCurrency)
    {
        // Cost center and project are never set for goods articles; the lookup relies on the
        // subsidiary, the detail code and the fourth-level codes.
        var account = await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = detailAccountCode > 0 ? detailAccountCode : null,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        });

        return new DocumentItemParamDto
        {
            Account = new RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params.AccountParamDto
            {
                SubsidiaryCode = account.Data.SubsidiaryCode,
                DetailCode = account.Data.DetailCode,
                ProjectCode = account.Data.ProjectCode,
                CostCenterCode = account.Data.CostCenterCode
            },
            Credit = credit,
            Debit = debit,
            Summary = _translate.GetValue("بابت") + " " + GetSummary(request),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor",
            CurrencyCredit = credit > 0 ? sumPriceCurrency : 0,
            CurrencyDebit = debit > 0 ? sumPriceCurrency : 0
        };
    }

    /// <summary>
    /// Posts the total discount on the side opposite the goods: a debit for outgoing documents and
    /// a credit for incoming ones. Returns null when there is no discount.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateDiscountArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts)
    {
        var sumDiscount = request.Items.Sum(x => x.Discount * request.CurrencyRate);
        if (sumDiscount <= 0)
        {
            return null;
        }

        var sumDiscountCurrency = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? request.Items.Sum(x => x.Discount) : 0;

        long accountSubsidiaryCode = 0;
        // Return sales and outgoing documents other than return purchases use Takhfif_Moain.
        // Return purchases and incoming documents other than return sales use Takhfif_Moain_In.
        if (request.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnSale || (request.DocumentType.StateInOut == DocumentType.StateInOut.Out && request.DocumentType.ParentCode != (int)DocumentTypeParent.ReturnPurchase))
        {
            accountSubsidiaryCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Takhfif_Moain" })).Data.ToLong(-1);
        }
        else if (request.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnPurchase || (request.DocumentType.StateInOut == DocumentType.StateInOut.In && request.DocumentType.ParentCode != (int)DocumentTypeParent.ReturnSale))
        {
            accountSubsidiaryCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Takhfif_Moain_In" })).Data.ToLong(-1);
        }

        // The method throws when neither branch applied or when the chosen setting is missing or
        // not positive.
        if (accountSubsidiaryCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("حساب تخفیف درست تنظیم نشده است از قسمت تنظیمات اقدام به تنظیم حساب تخفیف نمایید"));
        }

        var account = await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = accountSubsidiaryCode,
            DetailAccountCode = null,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        });

        return new DocumentItemParamDto
        {
            Account = new RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params.AccountParamDto
            {
                SubsidiaryCode = account.Data.SubsidiaryCode,
                DetailCode = account.Data.DetailCode,
                ProjectCode = account.Data.ProjectCode,
                CostCenterCode = account.Data.CostCenterCode
            },
            Credit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? sumDiscount : 0,
            Debit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? sumDiscount : 0,
            Summary = _translate.GetValue("بابت تخفیف") + " " + GetSummary(request),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor",
            CurrencyCredit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? sumDiscountCurrency : 0,
            CurrencyDebit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? sumDiscountCurrency : 0
        };
    }

    /// <summary>
    /// Posts the total tax as a credit for outgoing documents and as a debit for incoming ones.
    /// Returns null when the tax total is not positive.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateTaxArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts)
    {
        var sumTax = request.Items.Sum(x => x.Tax * request.CurrencyRate);
        if (sumTax <= 0)
        {
            return null;
        }

        var sumTaxCurrency = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? request.Items.Sum(x => x.Tax) : 0;
        long subsidiaryAccountCode = 0;
        long detailAccountCode = 0;

        // Both conditions here can hold at once, and the second block runs afterwards. For
        // example, an incoming return-sale document matches both blocks and ends up with the
        // Maliyat_Moain_In and Tax_Tafsil_In settings.
        if (request.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnSale || request.DocumentType.StateInOut == DocumentType.StateInOut.Out)
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Maliyat_Moain" })).Data.ToLong(-1);
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Tax_Tafsil" })).Data.ToLong(-1);
        }

        if (request.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnPurchase || request.DocumentType.StateInOut == DocumentType.StateInOut.In)
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Maliyat_Moain_In" })).Data.ToLong(-1);
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Tax_Tafsil_In" })).Data.ToLong(-1);
        }

        // The method throws when the tax subsidiary account resolves to zero or -1.
        if (subsidiaryAccountCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید"));
        }

        var account = await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = detailAccountCode > 0 ? detailAccountCode : null,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        });

        return new DocumentItemParamDto
        {
            Account = new RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params.AccountParamDto
            {
                SubsidiaryCode = account.Data.SubsidiaryCode,
                DetailCode = account.Data.DetailCode,
                ProjectCode = account.Data.ProjectCode,
                CostCenterCode = account.Data.CostCenterCode
            },
            Credit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? sumTax : 0,
            Debit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? sumTax : 0,
            Summary = _translate.GetValue("بابت مالیات") + " " + GetSummary(request),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor",
            CurrencyCredit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? sumTaxCurrency : 0,
            CurrencyDebit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? sumTaxCurrency : 0
        };
    }

    /// <summary>
    /// Toll follows the same pattern as tax: credit for outgoing and debit for incoming documents.
    /// It uses the Avarez_Moain settings for the subsidiary account and the Tax_Tafsil settings for
    /// the detail account.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateTollArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts)
    {
        var sumToll = request.Items.Sum(x => x.Toll * request.CurrencyRate);
        if (sumToll <= 0)
        {
            return null;
        }

        var sumTollCurrency = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? request.Items.Sum(x => x.Toll) : 0;
        long subsidiaryAccountCode = 0;
        long detailAccountCode = 0;

        if (request.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnSale || request.DocumentType.StateInOut == DocumentType.StateInOut.Out)
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Avarez_Moain" })).Data.ToLong(-1);
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Tax_Tafsil" })).Data.ToLong(-1);
        }

        // As in the tax method, this later block overrides the earlier one when both conditions
        // hold.
        if (request.DocumentType.ParentCode == (int)DocumentTypeParent.ReturnPurchase || request.DocumentType.StateInOut == DocumentType.StateInOut.In)
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Avarez_Moain_In" })).Data.ToLong(-1);
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Tax_Tafsil_In" })).Data.ToLong(-1);
        }

        if (subsidiaryAccountCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید"));
        }

        var account = await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = detailAccountCode > 0 ? detailAccountCode : null,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        });

        return new DocumentItemParamDto
        {
            Account = new RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params.AccountParamDto
            {
                SubsidiaryCode = account.Data.SubsidiaryCode,
                DetailCode = account.Data.DetailCode,
                ProjectCode = account.Data.ProjectCode,
                CostCenterCode = account.Data.CostCenterCode
            },
            Credit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? sumToll : 0,
            Debit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? sumToll : 0,
            Summary = _translate.GetValue("بابت عوارض") + " " + GetSummary(request),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor",
            CurrencyCredit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? sumTollCurrency : 0,
            CurrencyDebit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? sumTollCurrency : 0
        };
    }

    /// <summary>
    /// Posts request.RoundValue as a credit for incoming documents and as a debit for any other
    /// direction. No currency amounts are set on this article. Returns null when the round value is
    /// not positive.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateRoundArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts)
    {
        if (request.RoundValue <= 0)
        {
            return null;
        }

        // The rounding subsidiary comes from the Rounding_Moein setting, and the method throws if
        // it is missing.
        var subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Rounding_Moein" })).Data.ToLong(-1);
        if (subsidiaryAccountCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید"));
        }

        var account = await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = null,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        });

        return new DocumentItemParamDto
        {
            Account = new RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params.AccountParamDto
            {
                SubsidiaryCode = account.Data.SubsidiaryCode,
                DetailCode = account.Data.DetailCode,
                ProjectCode = account.Data.ProjectCode,
                CostCenterCode = account.Data.CostCenterCode
            },
            Credit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? request.RoundValue : 0,
            Debit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? 0 : request.RoundValue,
            Summary = _translate.GetValue("بابت رند") + " " + GetSummary(request),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor"
        };
    }

    /// <summary>
    /// Posts the imbalance to the correspondent's account. A positive remained (debits exceed
    /// credits) becomes a credit, and a negative one becomes a debit of its absolute value.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateDebitCreditArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts, decimal remained, decimal currencyRemained)
    {
        // The document type must have a correspondent subsidiary account; otherwise the method
        // throws an exception that has no message.
        if (request.DocumentType.CorrespondentSubsidiaryAccountCode.ToLong(-1) <= 0)
        {
            throw new ApplicationException();
        }

        // The detail account is the correspondent's own detail account, passed through as is.
        var account = await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = request.DocumentType.CorrespondentSubsidiaryAccountCode!.Value,
            DetailAccountCode = request.Correspondent.DetailAccountCode,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        });

        // The summary word is chosen by the sign of remained. The document number and serial are
        // appended only when each is positive.
        return new DocumentItemParamDto
        {
            Account = new RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params.AccountParamDto
            {
                SubsidiaryCode = account.Data.SubsidiaryCode,
                DetailCode = account.Data.DetailCode,
                ProjectCode = account.Data.ProjectCode,
                CostCenterCode = account.Data.CostCenterCode
            },
            Credit = remained > 0 ? Math.Abs(remained) : 0,
            Debit = remained > 0 ? 0 : Math.Abs(remained),
            Summary = _translate.GetValue("ثبت") + " " + _translate.GetValue(remained < 0 ? "بدهکاری" : "بستانکاری") + " " + request.DocumentType.Name + (request.Number > 0 ? " " + _translate.GetValue("شماره سند") + " " + request.Number : "") + (request.Serial > 0 ? " " + _translate.GetValue("سریال") + " " + request.Serial : ""),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor",
            CurrencyCredit = remained > 0 ? Math.Abs(currencyRemained) : 0,
            CurrencyDebit = remained > 0 ? 0 : Math.Abs(currencyRemained)
        };
    }

    /// <summary>
    /// Gathers the detail codes used as fourth-level accounts: the correspondent's and the store's
    /// first (either may be null), then those of the second correspondent, the marketer and the
    /// shopping center when their codes are given.
    /// </summary>
    private async Task<IEnumerable<long?>> GetDetailAccountsAsync(CreateFactorCommand request)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var result = new List<long?>
        {
            request.Correspondent.DetailAccountCode,
            request.Store?.DetailAccountCode
        };

        // Each extra code causes one repository lookup, and that record's detail account is added
        // to the list.
        if (request.Correspondent2Code is not null)
        {
            var correspondent2 = await unitOfWork.CorrespondentRepository.GetAsync(request.Correspondent2Code.Value);
            result.Add(correspondent2.DetailAccountCode);
        }

        if (request.MarketerCode is not null)
        {
            var marketer = await unitOfWork.CorrespondentRepository.GetAsync(request.MarketerCode.Value);
            result.Add(marketer.DetailAccountCode);
        }

        if (request.ShoppingCenterCode.HasValue)
        {
            var shoppingCenter = await unitOfWork.ShoppingCenterRepository.GetAsync(request.ShoppingCenterCode.Value);
            result.Add(shoppingCenter.ShoppingCenter.DetailAccountCode);
        }

        return result;
    }

    /// <summary>
    /// Builds the article summary: the type name, then the number and serial when each is positive,
    /// then " / " and the correspondent name. For example: type name, number label, 15, serial
    /// label, 320, " / ", customer name.
    /// </summary>
    private string GetSummary(CreateFactorCommand request)
    {
        return request.DocumentType.Name + (request.Number > 0 ? " " + _translate.DocumentNumber + " " + request.Number : "") +
           (request.Serial > 0 ? " " + _translate.GetValue("سریال") + " " + request.Serial : "") + " / " + request.Correspondent.Name;
    }

    /// <summary>
    /// Starts the user-task robot for the event that matches the document's parent code. Parent
    /// codes outside the switch leave the trigger at None, and nothing is sent.
    /// </summary>
    private async Task ExecuteValtelixRobotAsync(CreateFactorCommand request, int issuerUserCode, long serial)
    {
        var triggerType = UserTaskTriggerType.None;
        switch (request.DocumentType.ParentCode)
        {
            case 1:
                // With parent code 1, SaleSystemCode 5 selects the free-document trigger; any
                // other value selects the sale invoice trigger.
                triggerType = request.SaleSystemCode == 5L ? UserTaskTriggerType.SaleFreeDocumentCreated : UserTaskTriggerType.SaleInvoiceCreated;
                break;
            case 2:
                triggerType = UserTaskTriggerType.ReturnSaleInvoiceCreated;
                break;
            case 10:
                triggerType = UserTaskTriggerType.BuyInvoiceCreated;
                break;
            case 13:
                triggerType = UserTaskTriggerType.ReturnBuyInvoiceCreated;
                break;
        }

        if (triggerType != UserTaskTriggerType.None)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The correspondent balance, the stored header and the factor's stores are loaded to
            // fill in the robot's values.
            var remained = (await _mediator.Send(new GetCorrespondentBalanceQuery { Code = request.Correspondent.Code })).Data;
            var factor = (await _mediator.Send(new GetFactorHeaderQuery { Serial = serial, FiscalYear = request.FiscalYear })).Data;
            var warehouses = await unitOfWork.BaseFactorRepository.GetStoresAsync(serial, request.FiscalYear);
            // The model is a single dictionary. AccountBalance is "0" when the balance is zero;
            // otherwise it is the absolute balance followed by the base currency name and a debtor
            // or creditor word chosen by the sign, where positive means debtor.
            var robotModel = new List<Dictionary<string, object>>()
            {
                new Dictionary<string, object>
                {
                    { "FiscalYear", request.FiscalYear },
                    { "Serial", serial },
                    { "CorrespondentName", factor.CorrespondentTitle },
                    { "Summary", factor.Summary },
                    { "CorrespondentCode", factor.CorrespondentCode },
                    { "CorrespondentMobileNo", factor.CorrespondentTel },
                    { "Amount", factor.SumNetPrice },
                    { "DocumentDateLocal", factor.DateLocal },
                    { "CurrentDateTime", DateTime.Now.GetSystemDate() },
                    { "AccountBalance", remained == 0 ? "0" : Math.Abs(remained).ToString() + " " +
                            _tokenHelper.LoginInfo.BaseCurrencyName + " " + (remained > 0 ? "بدهکار" : "بستانکار") },
                    { "Stores", warehouses.Join(",") }
                }
            };

            // Caller-supplied entries are added with TryAdd, so they never overwrite the built-in
            // keys and only add new ones.
            if (request.RobotModel is not null)
            {
                foreach (var j in request.RobotModel.Select(x => x.Key))
                {
                    robotModel[0].TryAdd(j, request.RobotModel[j]);
                }
            }

            // The command carries the trigger, the issuing user code and the one-entry model list.
            await _mediator.Send(new ExecuteOnEventUserTaskCommand
            {
                TriggerType = triggerType,
                EventUserCode = issuerUserCode,
                RobotModel = robotModel
            });
        }
    }
}
