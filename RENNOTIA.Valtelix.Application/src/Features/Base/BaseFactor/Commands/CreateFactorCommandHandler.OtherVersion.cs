/*
 * Saves a sale, purchase or inventory invoice from a command and then runs the side effects that
 * depend on the stored record. Handle fills defaults from settings and the login, builds a
 * FactorHeaderBase with its lines and inserts it. An inventory transfer then gets a counterpart
 * receipt through CreateInverseDocumentAsync, and a documentable type gets an accounting voucher
 * whose articles CalculateAccArticles assembles from the Calculate*Article helpers. Stock and
 * tracking checks run after the insert and throw on failure, and then the optional confirm flag
 * and the task robot run. Settings are read through GetKeyValueQuery and converted with a -1 or
 * zero default.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Infrastructures.Hubs;
using RENNOTIA.Valtelix.Application.Contracts.Infrastructures.Searching;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Entities.Base;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

/// <summary>
/// The four services are assigned only in the constructor. Every method fetches the unit of work
/// from the context again instead of sharing one instance through a field.
/// </summary>
internal sealed class CreateFactorCommandHandler : IRequestHandler<CreateFactorCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private IMediator _mediator;
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;
    public CreateFactorCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    /// <summary>
    /// The order is fixed: header and lines, insert, transfer receipt, voucher, stock check,
    /// tracking check, confirmation, robot, message. A check that throws does so after the invoice,
    /// and any receipt or voucher, has already been sent to the repository and mediator. Data is
    /// the stored serial, not the invoice number.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(CreateFactorCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A user code that does not convert gives -1, which is stored as the issuer and later
        // passed to the robot as the event user.
        var issuerUserCode = _tokenHelper.LoginInfo.UserCode.ToInt(-1);
        IEnumerable<TrackingStateFactorItemDto> lastTrackingStateChecker = null;
        // The device type is stored as the text of its enum name.
        var deviceName = _tokenHelper.LoginInfo.RegistrationSystem.DeviceType.ToString();
        // The header's delivery address is filled with the login's user name. The address typed on
        // the request goes to productDeliveryAddress instead.
        var deliveryAddress = _tokenHelper.LoginInfo.UserName;
        // This choice decides both the voucher's issuer system and which of the two summary texts
        // the voucher gets.
        var issuerSystem = request.DocumentType.IsSale ? SystemModule.Sale : SystemModule.Inventory;
        // A missing or unconvertible DefaultCustomer gives -1, which no real correspondent code is
        // compared against successfully unless it is -1 too.
        var defaultCustomerCode = (await _mediator.Send(new GetKeyValueQuery { Key = "DefaultCustomer" }, cancellationToken)).Data.ToLong(-1);
        // TaxCodeing falls back to -1, so the numbering flag below is true only when the setting
        // is stored as 2.
        var taxCodeing = (await _mediator.Send(new GetKeyValueQuery { Key = "TaxCodeing" }, cancellationToken)).Data.ToInt(-1);
        // Collects success texts. A transfer receipt's message, when there is one, is added before
        // the invoice's own, and all are joined with <br /> at the end.
        var messages = new List<string>();
        // Stays null unless the sale branch below finds a value.
        string taxPayersReferenceId = null;
        // A typed correspondent title is kept only for the default customer. Every other
        // correspondent drops it.
        if (request.Correspondent.Code != defaultCustomerCode)
        {
            request.CorrespondentTitle = null;
        }
        // The test is on the type's parent code, so every type under the sale command family
        // qualifies, not just one type code.
        if (request.DocumentType.ParentCode == (int)CommandCode.Sale)
        {
            // The tax-payer reference id is looked up only for sale invoices that have at least
            // one line with a positive base item code.
            if (request.Items.Any(x => x.BaseCode.HasValue && x.BaseCode.Value > 0))
            {
                // Only positive base codes are sent, so a null or zero base code is left out of
                // the lookup.
                taxPayersReferenceId = await unitOfWork.BaseFactorRepository.GetTaxPayersIdByItemCodeAsync(
            request.Items.Where(x => x.BaseCode.HasValue && x.BaseCode.Value > 0).Select(x => x.BaseCode.Value));
            }
        }



        // A missing, zero or negative number means the next number is taken from the stored
        // maximum for this fiscal year and document type. The third argument is true only when the
        // TaxCodeing setting equals 2.
        if (request.Number.ToLong(-1) <= 0)
        {
            // Both the header built next and every later summary use this number, because the
            // request field itself is overwritten.
            request.Number = await unitOfWork.BaseFactorRepository.GetMaxNumberAsync(request.FiscalYear, request.DocumentType.Code, taxCodeing == 2);
        }
        // certainCommandTime is always null here, and toStoreCode survives only for inventory
        // transfers. The serial passed in is replaced by the stored one once the insert runs.
        var entity = new FactorHeaderBase(fiscalYear: request.FiscalYear,
                                                  date: request.Date,
                                                  time: request.Time,
                                                  documentTypeCode: request.DocumentType.Code,
                                                  documentTypeState: (int)request.DocumentType.StateInOut,
                                                  serial: request.Serial,
                                                  number: request.Number,
                                                  currencyTypeCode: request.CurrencyType.Code,
                                                  currencyRate: request.CurrencyRate,
                                                  correspondentCode: request.Correspondent.Code,
                                                  correspondentTitle: request.CorrespondentTitle,
                                                  correspondentTel: request.CorrespondentTel,
                                                  summary: request.Summary,
                                                  productDeliveryAddress: request.ProductDeliveryAddress,
                                                  deliveryAddress: deliveryAddress,
                                                  shoppingCenterCode: request.ShoppingCenterCode,
                                                  correspondent2Code: request.Correspondent2Code,
                                                  referenceCode: request.ReferenceCode,
                                                  posCashDeskCode: request.PosCashDeskCode,
                                                  issuerUserCode: issuerUserCode,
                                                  saleSystemCode: request.SaleSystemCode,
                                                  deviceName: deviceName,
                                                  isQtyRegistration: request.IsQtyRegistration,
                                                  registrationType: request.RegistrationType,
                                                  taxPayersReferenceId: taxPayersReferenceId,
                                                  toStoreCode: request.DocumentType.ParentCode == (int)CommandCode.InventoryTransfer ?
                                                                    request.ToStoreCode :
                                                                    null,
                                                                    orderingChannelCode: request.OrderingChannelCode,
                                                                    saleModelCode: request.SaleModelCode,
                                                                    certainCommandTime: null,
                                                                     serviceRoundAmount: request.RoundAmount,
                                                                    serviceRoundAmountBase: request.RoundAmountBase);
        // Lines are added in request order and keep the Index they were given. AddItem returns the
        // created line so that its modifiers can be attached to it.
        foreach (var item in request.Items)
        {

            // A line without its own store falls back to the header store. Modifier names are
            // joined with commas into a summary, and that summary is null when there are no
            // modifiers.
            var factorItem = entity.AddItem(productCode: item.Product.Code,
                                 productPropertyCode: item.Product.PropertyCode,
                                 productSerialNumber: item.ProductSerialNumber,
                                 productExpireDate: item.ProductExpireDate,
                                 productTrackingCode: item.ProductTrackingCode,
                                 productTrackingDate: item.ProductTrackingDate,
                                 productTrackingState: item.Product.TrackingState,
                                 unitCode: item.UnitCode,
                                 qty: item.Qty,
                                 qtyInMainUnit: item.QtyInMainUnit,
                                 sumPrice: item.SumPrice,
                                 discount: item.Discount,
                                 tax: item.Tax,
                                 toll: item.Toll,
                                 index: item.Index,
                                 baseItemCode: item.BaseCode,
                                 storeCode: item.StoreCode ?? request.Store.Code,
                                 summary: item.Summary,
                                 certainCommandItemCode: null,
                                 productName: item.Product.Name,
                                 modifierSummary: item.Modifiers == null || !item.Modifiers.Any() ? null : item.Modifiers?.Select(x => x.Name).Join(","),
                                 supplementarySummary: item.SummeryRiz01);
            // Each modifier is attached with its Code as the hierarchy and its own price, while
            // only the names go into the summary text.
            if (item.Modifiers != null)
            {
                foreach (var mitem in item.Modifiers)
                {
                    factorItem.AddModifier(heirarchy: mitem.Code, price: mitem.Price);
                }
            }

        }
        // Insert must run before the serial is read, since the stored entity is what supplies it.
        // The transfer receipt and the voucher summaries both use the serial copied here.
        await unitOfWork.BaseFactorRepository.InsertAsync(entity);
        request.Serial = entity.Serial;
        // Only inventory transfers write a receipt document at the target store. Its success
        // message is collected so it can be returned alongside this invoice's own message.
        if (request.DocumentType.ParentCode == (int)CommandCode.InventoryTransfer)
        {
            // Runs after the serial is copied back, because the receipt reads the stored lines by
            // that serial. A missing counterpart setting throws here, after the transfer itself
            // was inserted.
            var message = await CreateInverseDocumentAsync(entity, taxCodeing, request.CurrencyType.Code, request.CurrencyRate);
            messages.Add(message);
        }

        // A voucher is posted only outside shop mode, for document types marked documentable, and
        // for invoices that are not quantity-only. Its number is written back onto the invoice.
        if (!request.IsShopMode && request.DocumentType.IsDocumentable && !request.IsQtyRegistration)
        {
            // The articles come from the request lines plus totals read back from the stored
            // invoice by serial, so this step has to follow the insert.
            var articles = await CalculateAccArticles(request, entity.Serial, request.FiscalYear);
            // Ordering by Credit puts the zero-credit rows, the debits, before the credits, and
            // ties are ordered by subsidiary code. For example, debits of 50 and 1,040 with
            // credits of 90 and 1,000 give the two debits first, then 90, then 1,000.
            var doc = await _mediator.Send(new CreateDocumentCommand
            {
                IssuerSystem = issuerSystem,
                Items = articles.OrderBy(x => x.Credit).ThenBy(x => x.Account.SubsidiaryCode),
                Date = request.Date,
                Summary = issuerSystem == SystemModule.Inventory ? _translate.GetValue("صادرشده از سیستم خرید فروش و انبار") : _translate.GetValue("صادره از سیستم خرید و فروش")
            }, cancellationToken);
            // A create response whose Data does not convert stores -1 as the voucher number.
            await unitOfWork.BaseFactorRepository.UpdateAccDocumentNumberAsync(entity.Serial, entity.FiscalYear, doc.Data.ToLong(-1));
        }

        // The negative stock check runs only after the invoice is inserted, so the query sees this
        // invoice's own outgoing lines. Any shortage throws and aborts the rest of the handler.
        if (!request.IsShopMode && request.DocumentType.IsInventoryEffectable && request.DocumentType.StateInOut == DocumentType.StateInOut.Out) //check negative stock
        {
            // The check is skipped entirely when the AnbarAllowNegative setting is true. Service
            // products are never checked.
            if (!((await _mediator.Send(new GetKeyValueQuery { Key = "AnbarAllowNegative" }, cancellationToken)).Data).ToBool(false))
            {
                var negativeRemainedError = new List<string>();
                // Service products are removed before grouping, so a service line never needs a
                // store code for this check.
                var list = request.Items.Where(x => !x.Product.IsServices);
                // Without a header store, lines are grouped by their own store code. Each line
                // must then carry a store code, or Key.Value throws.
                if (request.Store is null || request.Store.Code <= 0)
                {
                    var group = list.GroupBy(x => x.StoreCode);
                    foreach (var stItem in group)
                    {
                        // Key.Value throws for a group whose lines carry no store code, which ends
                        // the check with that exception instead of a shortage message.
                        var storeCode = stItem.Key.Value;
                        var itemlist = stItem.ToList();
                        foreach (var item in itemlist)
                        {
                            // The query covers one line's product, property and serial in one
                            // store up to the invoice date. Any returned row counts as a shortage
                            // for that line.
                            var remains = await unitOfWork.BaseFactorRepository.GetNegativeRemainedProducts(entity.FiscalYear, storeCode, item.Product.Code, item.Product.PropertyCode, item.ProductSerialNumber, entity.Date);
                            if (remains.Any())
                            {
                                // The store's name is read once per offending line, only to fill
                                // the message.
                                var store = await unitOfWork.StoreRepository.GetAsync(storeCode);
                                negativeRemainedError.Add(string.Format(_translate.GetValue("موجودی کالای {0} درانبار {1} درتاریخ {2} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید"), item.Product.Name, store.Name, $"{entity.Date.GetSystemDate()} {entity.Time}"));
                            }
                        }
                    }
                }
                else
                {
                    // With a header store, every line is checked against that store, whatever
                    // store code the line itself carries.
                    foreach (var item in list)
                    {
                        var remains = await unitOfWork.BaseFactorRepository.GetNegativeRemainedProducts(entity.FiscalYear, request.Store.Code, item.Product.Code, item.Product.PropertyCode, item.ProductSerialNumber, entity.Date);
                        if (remains.Any())
                        {
                            negativeRemainedError.Add(string.Format(_translate.GetValue("موجودی کالای {0} درانبار {1} درتاریخ {2} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید"), item.Product.Name, request.Store.Name, $"{entity.Date.GetSystemDate()} {entity.Time}"));
                        }
                    }
                }
                // All shortages are gathered first and thrown as one exception, one message per
                // line joined by newlines. Two lines with the same product add two messages.
                if (negativeRemainedError.Count != 0)
                {
                    throw new ApplicationException(negativeRemainedError.Join("\n"));
                }
            }
        }


        // This tracking check runs for every document type and every mode. It reports only the
        // first offending product.
        lastTrackingStateChecker = await unitOfWork.BaseFactorRepository.GetNegativeRemainedStatedProducts(entity.Serial, entity.FiscalYear, null);
        // The query runs over the stored invoice by serial and fiscal year, with its third
        // argument left null.
        if (lastTrackingStateChecker.Any())
        {
            var pname = lastTrackingStateChecker.First().ProductName;
            var pserial = lastTrackingStateChecker.First().ProductSerialNumber;
            throw new ApplicationException(string.Format(_translate.GetValue("عوامل رهگیری برای کالای {0} و سریال یا پارت {1} نامعتبر است"), pname, pserial));
        }
        // The document is marked confirmed only when both the AnbarAutoGateeSanad setting and the
        // request ask for it.
        if (((await _mediator.Send(new GetKeyValueQuery { Key = "AnbarAutoGateeSanad" }, cancellationToken)).Data).ToBool(false) && request.IsCertained)
        {
            // Marks the stored invoice confirmed by serial and fiscal year, and is reached only
            // after both checks have passed.
            await unitOfWork.BaseFactorRepository.UpdateCertainedStateAsync(entity.Serial, entity.FiscalYear, true);
        }

        if (request.IsExecuteValtelixRobot)
        {
            // Runs last, so a robot task is triggered only for an invoice that passed every check
            // and is already confirmed where asked.
            await ExecuteValtelixRobotAsync(request, issuerUserCode, entity.Serial);
        }

        // entity.Number includes a number drawn from the stored maximum when the request had none.
        messages.Add(string.Format(_translate.GetValue("سند {0} به شماره {1} با موفقیت ایجاد شد"), request.DocumentType.Name, entity.Number));
        return new BaseCommandResponse<long>() { Data = entity.Serial, Message = messages.Join("<br />") };
    }

    /// <summary>
    /// Builds and inserts the receipt that mirrors an inventory transfer at its target store. The
    /// counterpart type comes from the AnbarSanadMoadelEnteghalAnbar setting, and the method throws
    /// unless that setting is positive and the type exists. Header fields are copied from the
    /// transfer, and lines are rebuilt from the stored transfer lines.
    /// </summary>
    private async Task<string> CreateInverseDocumentAsync(FactorHeaderBase entity, int taxCodeing, long currencyTypeCode, decimal currencyRate)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var documentTypeCodeSetting = await _mediator.Send(new GetKeyValueQuery { Key = "AnbarSanadMoadelEnteghalAnbar" });
        // A missing or non-numeric setting becomes -1 and so fails the check below.
        var documentTypeCode = documentTypeCodeSetting.Data.ToInt(-1);
        if (documentTypeCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("نوع سند مقابل برای عملیات انتقال بین انبار تنظیم نشده است"));
        }
        DocumentTypeDto documentType = await unitOfWork.DocumentTypeRepository.GetAsync(documentTypeCode);
        if (documentType == null)
        {
            throw new ApplicationException(_translate.GetValue("نوع سند مقابل برای عملیات انتقال بین انبار نامعتبر است"));
        }
        // The receipt is dated ten seconds after the transfer so that it sorts after it. Its time
        // is taken from that shifted date, not from the source invoice's time field.
        var date = entity.Date.AddSeconds(10);
        // The receipt gets its own number in the counterpart document type's sequence. It does not
        // reuse the transfer's number.
        var number = await unitOfWork.BaseFactorRepository.GetMaxNumberAsync(entity.FiscalYear, documentTypeCode, taxCodeing == 2);
        // Shopping centre, POS desk, tax-payer id, target store, ordering channel and sale model
        // are cleared, and both round amounts are zero. isQtyRegistration is always true and the
        // registration type is a fixed text. Correspondent, summary, addresses, issuer, sale
        // system and device are copied from the transfer.
        var entity2 = new FactorHeaderBase(fiscalYear: entity.FiscalYear,
                                                    date: date,
                                                    time: date.GetFullTime(),
                                                    documentTypeCode: documentTypeCode,
                                                    documentTypeState: (int)documentType.StateInOut,
                                                    serial: null,
                                                    number: number,
                                                    currencyTypeCode: currencyTypeCode,
                                                    currencyRate: currencyRate,
                                                    correspondentCode: entity.CorrespondentCode,
                                                    correspondentTitle: entity.CorrespondentTitle,
                                                    correspondentTel: entity.CorrespondentTel,
                                                    summary: entity.Summary,
                                                    productDeliveryAddress: entity.ProductDeliveryAddress,
                                                    deliveryAddress: entity.DeliveryAddress,
                                                    shoppingCenterCode: null,
                                                    correspondent2Code: entity.Correspondent2Code,
                                                    referenceCode: entity.ReferenceCode,
                                                    posCashDeskCode: null,
                                                    issuerUserCode: entity.IssuerUserCode,
                                                    saleSystemCode: entity.SaleSystemCode,
                                                    deviceName: entity.DeviceName,
                                                    isQtyRegistration: true,
                                                    registrationType: "ثبت تعدادی",
                                                    taxPayersReferenceId: null,
                                                    toStoreCode: null,
                                                    orderingChannelCode: null,
                                                    saleModelCode: null,
                                                    certainCommandTime: null,
                                                    serviceRoundAmount: 0,
                                                    serviceRoundAmountBase: 0
                                                    );
        //get all items in transaction table and insert them in new order
        var items = (await unitOfWork.BaseFactorRepository.GetAllItemsBySerialAsync(entity.Serial, entity.FiscalYear)).Result;

        // Receipt rows are renumbered from 1 in the order the stored items come back.
        var row = 1;
        // Lines are read back from the store by the transfer's serial, so each carries the code
        // the insert produced. That code becomes the receipt line's base item code, linking the
        // two lines.
        foreach (var item in items)
        {
            // Price, discount, tax and toll are zero, and every line goes to the transfer's
            // ToStoreCode; a null ToStoreCode throws at .Value. Product name, modifier and
            // supplementary summaries are not copied.
            var ent = entity2.AddItem(
             productCode: item.ProductCode,
                                 productPropertyCode: item.ProductPropertyCode,
                                 productSerialNumber: item.ProductSerialNumber,
                                 productExpireDate: item.ExpireDate,
                                 productTrackingCode: item.TrackingCode,
                                 productTrackingDate: item.TrackingDate,
                                 productTrackingState: item.ProductTrackingState,
                                 unitCode: item.UnitCode,
                                 qty: item.Qty,
                                 qtyInMainUnit: item.QtyInMainUnit,
                                 sumPrice: 0,
                                 discount: 0,
                                 tax: 0,
                                 toll: 0,
                                 index: row,
                                 baseItemCode: item.Code,
                                 storeCode: entity.ToStoreCode.Value,
                                 summary: item.Summary,
                                 certainCommandItemCode: null,
                                 productName: null, modifierSummary: null,
                                 supplementarySummary: null);
            row++;
        }
        // The receipt is inserted on its own, after all its lines are added and after the
        // transfer's insert.
        await unitOfWork.BaseFactorRepository.InsertAsync(entity2);
        // The message reports the counterpart type's name with the receipt's own number, not the
        // transfer's.
        return string.Format(_translate.GetValue("سند {0} به شماره {1} با موفقیت ایجاد شد"), documentType.Name, entity2.Number);
    }
    /// <summary>
    /// Builds the voucher articles in a fixed order: services, goods, discount, tax, toll, round,
    /// and last one balancing article on the correspondent account. Each helper returns null when
    /// its amount is zero or less, and only the non-null results are kept.
    /// </summary>
    private async Task<List<DocumentItemParamDto>> CalculateAccArticles(CreateFactorCommand request, long serial, short fiscalYear)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var limitRoundSetting = await _mediator.Send(new GetKeyValueQuery() { Key = "RoundingLimit" });
        // A missing RoundingLimit gives -1, which switches the length limit off. A missing
        // AllowRoundingLimit gives 0, which counts as rounding disabled.
        var limitRound = limitRoundSetting.Data.ToDecimal(-1);
        var limitAllowRoundSetting = await _mediator.Send(new GetKeyValueQuery() { Key = "AllowRoundingLimit" });
        var allowRound = limitAllowRoundSetting.Data.ToInt(0);
        // This compares the digit count of RoundValue's text against RoundingLimit. The limit
        // applies only when rounding is allowed (setting 1) and the limit is positive.
        if (request.RoundValue.ToStringEmpty().Length > limitRound && allowRound == 1 && limitRound > 0)
        {
            // For example, a RoundValue whose text is 120000 has six characters. With
            // RoundingLimit 5 and rounding allowed this throws, while RoundingLimit 6 lets it
            // pass.
            throw new ApplicationException(_translate.GetValue("مبلغ مانده بیشتر از سقف مبلغ روند فاکتور است"));
        }
        // Any positive round amount is rejected while rounding is disabled.
        if (request.RoundValue > 0 && allowRound == 0)
        {
            throw new ApplicationException(_translate.GetValue("امکان ثبت مبلغ رند وجود ندارد. لطفا در قسمت تنظیمات، این امکان را فعال نمایید"));
        }
        // Read once and passed to every account query below as the fourth-level codes.
        var detailAccounts = await GetDetailAccountsAsync(request);
        var articles = new List<DocumentItemParamDto>();
        // Service articles are built only when the stored invoice has a positive services amount.
        // The same amount is then passed on so that the goods article leaves it out.
        var servicesAmount = await unitOfWork.BaseFactorRepository.GetServicesAmount(serial, fiscalYear);
        if (servicesAmount > 0)
        {
            // Service products are read from the stored lines by serial, so the insert in Handle
            // must already have run.
            var servicesArticles = await CalculateServicesArticlesAsync(request, detailAccounts, serial, fiscalYear);
            if (servicesArticles.Count > 0)
            {
                articles.AddRange(servicesArticles);
            }
        }
        var buySaleArticle = await CalculateBuySaleArticlesAsync(request, detailAccounts, servicesAmount);
        if (buySaleArticle is not null)
        {
            articles.Add(buySaleArticle);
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
        var TollArticle = await CalculateTollArticleAsync(request, detailAccounts);
        if (TollArticle is not null)
        {
            articles.Add(TollArticle);
        }
        var RoundArticle = await CalculateRoundArticleAsync(request, detailAccounts);
        if (RoundArticle is not null)
        {
            articles.Add(RoundArticle);
        }
        // Positive means the articles so far lean to the debit side, so the balancing article goes
        // to credit. For example, a 1,000 credit sale with a 90 tax credit and a 50 discount debit
        // gives 50 − 1,090 = −1,040, which becomes a 1,040 debit on the correspondent account.
        var subtotalCredit = articles.Sum(X => X.Debit.GetValueOrDefault()) - articles.Sum(X => X.Credit.GetValueOrDefault());
        // The currency difference is computed the same way, but the balancing side is chosen from
        // the base-currency difference alone.
        var subtotalCreditCurrency = articles.Sum(X => X.CurrencyDebit.GetValueOrDefault()) - articles.Sum(X => X.CurrencyCredit.GetValueOrDefault());
        // A zero difference adds no correspondent article. A fully balanced set, or an empty one,
        // therefore posts without touching the correspondent account.
        if (subtotalCredit != 0)
        {
            // The difference is handed over with its sign, and that sign decides debit or credit
            // in the balancing article.
            var debitCreditAricle = await CalculateDebitCreditArticleAsync(request, detailAccounts, subtotalCredit, subtotalCreditCurrency);
            if (debitCreditAricle is not null)
            {
                articles.Add(debitCreditAricle);
            }
        }
        return articles;
    }

    /// <summary>
    /// Posts one article per stored service product, in the order the repository returns them.
    /// Sale-side or purchase-side account codes are chosen by the document direction.
    /// </summary>
    private async Task<List<DocumentItemParamDto>> CalculateServicesArticlesAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts, long serial, short fiscalYear)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var serviceProducts = await unitOfWork.BaseFactorRepository.GetServiceProducts(serial, fiscalYear);
        var result = new List<DocumentItemParamDto>();
        long? subsidiaryAccountCode = null;
        long? detailAccountCode = null;
        long? costCenterAccountCode = null;
        long? projectAccountCode = null;
        // The four account codes are declared outside the loop and reset only on the In or Out
        // branches. For a document type with any other direction, a product keeps the codes set
        // for the previous product.
        foreach (var item in serviceProducts)
        {
            // For each code, the product's own sale account is used first, and the LinkHesab
            // setting for services is used when it is null.
            if (request.DocumentType.StateInOut == DocumentType.StateInOut.Out)
            {
                subsidiaryAccountCode = item.ProductSaleSubsidiaryAccountCode;
                if (subsidiaryAccountCode == null)
                {
                    // A missing setting gives -1. For the subsidiary code that fails the check
                    // below, while for the other three codes it only drops that level from the
                    // query.
                    subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "MoainService" })).Data.ToLong(-1);
                }
                detailAccountCode = item.ProductSaleDetailAccountCode;
                if (detailAccountCode == null)
                {
                    detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "TafsilService" })).Data.ToLong(-1);
                }
                costCenterAccountCode = item.ProductSaleCostCenterAccountCode;
                if (costCenterAccountCode == null)
                {
                    costCenterAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "CostCenterService" })).Data.ToLong(-1);
                }
                projectAccountCode = item.ProductSaleProjectAccountCode;
                if (projectAccountCode == null)
                {
                    projectAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "ProjectService" })).Data.ToLong(-1);
                }
            }
            if (request.DocumentType.StateInOut == DocumentType.StateInOut.In)
            {
                subsidiaryAccountCode = item.ProductPurchaseSubsidiaryAccountCode;
                if (subsidiaryAccountCode == null)
                {
                    subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "PurchaseMoainService" })).Data.ToLong(-1);
                }
                detailAccountCode = item.ProductPurchaseDetailAccountCode;
                if (detailAccountCode == null)
                {
                    detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "PurchaseTafsilService" })).Data.ToLong(-1);
                }
                costCenterAccountCode = item.ProductPurchaseCostCenterAccountCode;
                if (costCenterAccountCode == null)
                {
                    costCenterAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "PurchaseCostCenterService" })).Data.ToLong(-1);
                }
                projectAccountCode = item.ProductPurchaseProjectAccountCode;
                if (projectAccountCode == null)
                {
                    projectAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "PurchaseProjectService" })).Data.ToLong(-1);
                }
            }
            // A subsidiary account is required. Detail, cost centre and project codes that are not
            // positive are passed to the query as null.
            if (subsidiaryAccountCode.ToLong(-1) <= 0)
            {
                throw new ApplicationException(string.Format(_translate.GetValue("برای کالای {0} حساب معین خدمات کالا درست تنظیم نشده از قسمت خرید و فروش خدمات حساب مربوطه را تنظیم کنید"), item.ProductName));
            }
            // The query combines the chosen codes with the fourth-level detail accounts, and its
            // Data supplies the codes that are actually posted.
            var accountDto = (await _mediator.Send(new GetAccountQuery
            {
                SubsidiaryAccountCode = subsidiaryAccountCode.Value,
                DetailAccountCode = detailAccountCode > 0 ? detailAccountCode : null,
                CostCenterAccountCode = costCenterAccountCode > 0 ? costCenterAccountCode : null,
                ProjectAccountCode = projectAccountCode > 0 ? projectAccountCode : null,
                FourthLevelAccountCodes = detailAccounts
            })).Data;
            // Currency amounts are filled only for an invoice in a currency other than the login's
            // base currency, taken from the stored line's currency total.
            decimal currencyAmount = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? item.SumPriceCurrency : 0;
            // Incoming documents debit the service amount and outgoing ones credit it, and any
            // other direction posts zero on both sides.
            result.Add(new DocumentItemParamDto
            {
                Account = new AccountParamDto
                {
                    SubsidiaryCode = accountDto.SubsidiaryCode,
                    DetailCode = accountDto.DetailCode,
                    ProjectCode = accountDto.ProjectCode,
                    CostCenterCode = accountDto.CostCenterCode
                },
                Debit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? item.SumPrice : 0,
                Credit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? item.SumPrice : 0,
                Summary = _translate.GetValue("بابت خدمات") + " " + GetSummary(request),
                CurrencyTypeCode = request.CurrencyType.Code,
                ReferenceTable = "RizFactor",
                CurrencyDebit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? currencyAmount : 0,
                CurrencyCredit = request.DocumentType.StateInOut == DocumentType.StateInOut.Out ? currencyAmount : 0,
            });
        }
        return result;
    }

    /// <summary>
    /// Builds the single goods article from the request lines rather than the stored ones, with
    /// each line's price converted by the currency rate.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateBuySaleArticlesAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts, decimal servicesAmount)
    {
        // Service lines are already posted as their own articles, so their total is taken out
        // here. For example, items summing to 1,200 at rate 1 with 200 of services leave a goods
        // article of 1,000. A zero or negative result adds no goods article.
        var amount = request.Items.Sum(x => x.SumPrice * request.CurrencyRate) - servicesAmount;
        // The currency amount is filled only when the invoice currency differs from the login's
        // base currency. Otherwise it stays zero.
        decimal currencyAmount = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? request.Items.Sum(x => x.SumPrice) - servicesAmount : 0;
        if (amount <= 0)
        {
            return null;
        }
        // These zero defaults stay when the direction is neither In nor Out. In that case an
        // article with subsidiary 0 and zero on both sides is still returned.
        var subsidiaryAccountCode = 0L;
        var detailAccountCode = 0L;
        var debit = 0m;
        var credit = 0m;

        // For incoming documents, sale-family types post to the type's in/out account, and all
        // other types post to its inventory account, on the debit side. An unset code becomes -1
        // here without raising an error.
        if (request.DocumentType.StateInOut == DocumentType.StateInOut.In)
        {
            if (request.DocumentType.ParentCode == (int)CommandCode.Sale || request.DocumentType.ParentCode == (int)CommandCode.SaleOther)
            {
                subsidiaryAccountCode = request.DocumentType.InOutSubsidiaryAccountCode.ToLong(-1);
                detailAccountCode = request.DocumentType.InOutDetailAccountCode.ToLong(-1);
            }
            else
            {
                subsidiaryAccountCode = request.DocumentType.InventorySubsidiaryAccountCode.ToLong(-1);
                detailAccountCode = request.DocumentType.InventoryDetailAccountCode.ToLong(-1);
            }
            debit = amount;
            credit = 0;
        }
        // Outgoing documents must have an in/out subsidiary account. The goods amount is posted to
        // it as a credit.
        if (request.DocumentType.StateInOut == DocumentType.StateInOut.Out)
        {
            if (request.DocumentType.InOutSubsidiaryAccountCode.ToLong(-1) <= 0)
            {
                throw new ApplicationException(string.Format(_translate.GetValue("سرفصل فروش کالا برای نوع سند {0} درست معرفی نشده است برای ثبت سند از قسمت انواع حواله نسبت به معرفی آن اقدام نمایید"), request.DocumentType.Name));
            }
            subsidiaryAccountCode = request.DocumentType.InOutSubsidiaryAccountCode.ToLong(-1);
            detailAccountCode = request.DocumentType.InOutDetailAccountCode.ToLong(-1);
            debit = 0;
            credit = amount;
        }
        // A detail code of zero or less, including the -1 from an unset code, is sent as null.
        var accountDto = (await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = detailAccountCode <= 0 ? null : detailAccountCode,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts

        })).Data;
        // The currency amount goes on whichever side the base amount took. For example, a credit
        // of 1,000 puts the currency total in CurrencyCredit and zero in CurrencyDebit.
        return new DocumentItemParamDto
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = accountDto.SubsidiaryCode,
                DetailCode = accountDto.DetailCode,
                ProjectCode = accountDto.ProjectCode,
                CostCenterCode = accountDto.CostCenterCode
            },
            Credit = credit,
            Debit = debit,
            Summary = _translate.GetValue("بابت") + " " + GetSummary(request),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor",
            CurrencyCredit = credit > 0 ? currencyAmount : 0,
            CurrencyDebit = debit > 0 ? currencyAmount : 0
        };
    }
    /// <summary>
    /// Builds one discount article from the request lines' discounts, converted by the rate. For
    /// example, discounts of 20 and 30 at rate 1 give 50, which is posted as a debit on an outgoing
    /// sale.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateDiscountArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts)
    {
        var sumDiscount = request.Items.Sum(x => x.Discount * request.CurrencyRate);
        if (sumDiscount <= 0)
        {
            return null;
        }
        // The currency figure is the raw discount sum without the rate, and it is filled only for
        // a foreign-currency invoice.
        decimal sumDiscountCurrency = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? request.Items.Sum(x => x.Discount) : 0;
        var subsidiaryAccountCode = 0L;
        // Sale types, and outgoing types other than offers, use the sales discount account. Offers
        // and other incoming types use the purchase discount account. The discount sits on the
        // side opposite the goods.
        if (request.DocumentType.ParentCode == (int)CommandCode.Sale ||
            (request.DocumentType.StateInOut == DocumentType.StateInOut.Out && request.DocumentType.ParentCode != (int)CommandCode.Offer))
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Takhfif_Moain" })).Data.ToLong(-1);
        }
        else if (request.DocumentType.ParentCode == (int)CommandCode.Offer ||
            (request.DocumentType.StateInOut == DocumentType.StateInOut.In && request.DocumentType.ParentCode != (int)CommandCode.Sale))
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Takhfif_Moain_In" })).Data.ToLong(-1);
        }
        // The code is still 0 when neither branch matched, which happens only for a type that is
        // neither sale nor offer and whose direction is neither In nor Out. That case throws here.
        if (subsidiaryAccountCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("حساب تخفیف درست تنظیم نشده است از قسمت تنظیمات اقدام به تنظیم حساب تخفیف نمایید"));
        }
        var accountDto = (await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = null,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        })).Data;
        // Incoming documents credit the discount and outgoing ones debit it, and the currency
        // discount follows the same side.
        return new DocumentItemParamDto
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = accountDto.SubsidiaryCode,
                DetailCode = accountDto.DetailCode,
                ProjectCode = accountDto.ProjectCode,
                CostCenterCode = accountDto.CostCenterCode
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
    /// Builds one tax article from the request lines. For example, line taxes of 30 and 15 at rate
    /// 2 give 90, which is credited on an outgoing document and debited on an incoming one.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateTaxArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts)
    {
        var sumTax = request.Items.Sum(x => x.Tax * request.CurrencyRate);
        if (sumTax <= 0)
        {
            return null;
        }
        decimal sumTaxCurrency = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? request.Items.Sum(x => x.Tax) : 0;
        var subsidiaryAccountCode = 0L;
        var detailAccountCode = 0L;
        // Both conditions can hold, for example an incoming sale-type document. The second block
        // runs last, so in that case the incoming accounts win.
        if (request.DocumentType.ParentCode == (int)CommandCode.Sale ||
            request.DocumentType.StateInOut == DocumentType.StateInOut.Out)
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Maliyat_Moain" })).Data.ToLong(-1);
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Tax_Tafsil" })).Data.ToLong(-1);
        }
        if (request.DocumentType.ParentCode == (int)CommandCode.Offer ||
            request.DocumentType.StateInOut == DocumentType.StateInOut.In)
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Maliyat_Moain_In" })).Data.ToLong(-1);
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Tax_Tafsil_In" })).Data.ToLong(-1);
        }
        // Only the subsidiary code is required. A missing detail setting gives -1, which is then
        // sent as null.
        if (subsidiaryAccountCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید"));
        }
        var accountDto = (await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = detailAccountCode <= 0 ? null : detailAccountCode,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        })).Data;
        return new DocumentItemParamDto
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = accountDto.SubsidiaryCode,
                DetailCode = accountDto.DetailCode,
                ProjectCode = accountDto.ProjectCode,
                CostCenterCode = accountDto.CostCenterCode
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
    /// Builds one toll article in the same way as the tax article, from each line's Toll converted
    /// by the rate.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateTollArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts)
    {
        var sumToll = request.Items.Sum(x => x.Toll * request.CurrencyRate);
        if (sumToll <= 0)
        {
            return null;
        }
        decimal sumTollCurrency = request.CurrencyType.Code != _tokenHelper.LoginInfo.BaseCurrencyCode ? request.Items.Sum(x => x.Toll) : 0;
        var subsidiaryAccountCode = 0L;
        var detailAccountCode = 0L;
        // This follows the same selection as the tax article. Tolls use their own subsidiary
        // account but share the tax detail account.
        if (request.DocumentType.ParentCode == (int)CommandCode.Sale ||
            request.DocumentType.StateInOut == DocumentType.StateInOut.Out)
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Avarez_Moain" })).Data.ToLong(-1);
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Tax_Tafsil" })).Data.ToLong(-1);
        }
        if (request.DocumentType.ParentCode == (int)CommandCode.Offer ||
            request.DocumentType.StateInOut == DocumentType.StateInOut.In)
        {
            subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Avarez_Moain_In" })).Data.ToLong(-1);
            detailAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Tax_Tafsil_In" })).Data.ToLong(-1);
        }
        // Only the toll subsidiary code is required. The shared detail setting is optional and is
        // sent as null when not positive.
        if (subsidiaryAccountCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید"));
        }
        var accountDto = (await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = detailAccountCode <= 0 ? null : detailAccountCode,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        })).Data;
        return new DocumentItemParamDto
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = accountDto.SubsidiaryCode,
                DetailCode = accountDto.DetailCode,
                ProjectCode = accountDto.ProjectCode,
                CostCenterCode = accountDto.CostCenterCode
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
    /// Builds the round article from RoundValue exactly as given, without applying the currency
    /// rate.
    /// </summary>
    private async Task<DocumentItemParamDto?> CalculateRoundArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts)
    {
        // The round amount is always posted as a debit in base currency, with no currency amounts
        // and no rate applied.
        if (request.RoundValue <= 0)
        {
            return null;
        }
        var subsidiaryAccountCode = (await _mediator.Send(new GetKeyValueQuery { Key = "LinkHesab", Description = "Rounding_Moein" })).Data.ToLong(-1);
        if (subsidiaryAccountCode <= 0)
        {
            throw new ApplicationException(_translate.GetValue("حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید"));
        }
        var accountDto = (await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiaryAccountCode,
            DetailAccountCode = null,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts
        })).Data;
        // Incoming documents post RoundValue as a credit, and every other direction posts it as a
        // debit. No currency amounts are set.
        return new DocumentItemParamDto
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = accountDto.SubsidiaryCode,
                DetailCode = accountDto.DetailCode,
                ProjectCode = accountDto.ProjectCode,
                CostCenterCode = accountDto.CostCenterCode,
            },
            Credit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? request.RoundValue : 0,
            Debit = request.DocumentType.StateInOut == DocumentType.StateInOut.In ? 0 : request.RoundValue,
            Summary = _translate.GetValue("بابت رند") + " " + GetSummary(request),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor",
        };
    }
    /// <summary>
    /// Builds the balancing article on the type's correspondent subsidiary account, using the
    /// correspondent's own detail account. A positive remained becomes a credit and a negative one
    /// a debit, both as absolute values. For example, remained -1,040 gives Debit 1,040 and Credit
    /// 0.
    /// </summary>
    private async Task<DocumentItemParamDto> CalculateDebitCreditArticleAsync(CreateFactorCommand request, IEnumerable<long?> detailAccounts, decimal remained, decimal currencyRemained)
    {
        // A document type without a correspondent subsidiary account cannot balance the voucher.
        // It throws an exception that carries no message.
        if (request.DocumentType.CorrespondentSubsidiaryAccountCode.ToLong(-1) <= 0)
        {
            throw new ApplicationException();
        }
        // The check above has already thrown for a null or non-positive code, so .Value here
        // always has a value.
        var accountDto = (await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = request.DocumentType.CorrespondentSubsidiaryAccountCode!.Value,
            DetailAccountCode = request.Correspondent.DetailAccountCode,
            CostCenterAccountCode = null,
            ProjectAccountCode = null,
            FourthLevelAccountCodes = detailAccounts

        })).Data;
        // A negative remained takes the first label and any other value the second. Number and
        // serial are appended only when positive. The currency side follows the base sign even
        // when currencyRemained has the opposite sign.
        return new DocumentItemParamDto
        {
            Account = new AccountParamDto
            {
                SubsidiaryCode = accountDto.SubsidiaryCode,
                DetailCode = accountDto.DetailCode,
                ProjectCode = accountDto.ProjectCode,
                CostCenterCode = accountDto.CostCenterCode
            },
            Credit = remained > 0 ? Math.Abs(remained) : 0,
            Debit = remained > 0 ? 0 : Math.Abs(remained),
            Summary = _translate.GetValue("ثبت") + " " + (remained < 0 ? _translate.GetValue("بدهکاری") : _translate.GetValue("بستانکاری")) + " " + request.DocumentType.Name
                + (request.Number > 0 ? " " + _translate.GetValue("شماره سند") + " " + request.Number : "")
                + (request.Serial > 0 ? " " + _translate.GetValue("سریال") + " " + request.Serial : ""),
            CurrencyTypeCode = request.CurrencyType.Code,
            ReferenceTable = "RizFactor",
            CurrencyCredit = remained > 0 ? Math.Abs(currencyRemained) : 0,
            CurrencyDebit = remained > 0 ? 0 : Math.Abs(currencyRemained)
        };
    }
    /// <summary>
    /// These detail accounts are handed to every account query as fourth-level codes. The list can
    /// hold nulls, and it needs a non-null Store.
    /// </summary>
    private async Task<IEnumerable<long?>> GetDetailAccountsAsync(CreateFactorCommand request)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The correspondent's and the store's detail codes are always the first two entries, even
        // when null. The rest follow in the order second correspondent, marketer, shopping centre.
        var result = new List<long?> { request.Correspondent.DetailAccountCode, request.Store.DetailAccountCode };
        if (request.Correspondent2Code.HasValue)
        {
            // Each optional code costs one repository read, and the result's detail code is read
            // directly, so the code is expected to exist.
            var correspondent2 = await unitOfWork.CorrespondentRepository.GetAsync(request.Correspondent2Code.Value);
            result.Add(correspondent2.DetailAccountCode);
        }
        if (request.MarketerCode.HasValue)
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
    /// Joins the type name, number, serial and correspondent name. For example, type name T, number
    /// 15 and serial 0 give T, the document-number text, 15, then " / " and the correspondent name.
    /// A serial of 0 or null is left out.
    /// </summary>
    private string GetSummary(CreateFactorCommand request)
    {
        return request.DocumentType.Name
                + (request.Number > 0 ? " " + _translate.DocumentNumber + " " + request.Number : "")
                + (request.Serial > 0 ? " " + _translate.GetValue("سریال") + " " + request.Serial : "")
                + " / " + request.Correspondent.Name;
    }


    /// <summary>
    /// Starts the user-task robot for this invoice when its parent code has a trigger. The model
    /// holds a fixed set of invoice fields read back from the store, plus any extra keys from the
    /// request.
    /// </summary>
    private async Task ExecuteValtelixRobotAsync(CreateFactorCommand request, int issuerUserCode, long serial)
    {

        var triggerType = UserTaskTriggerType.NoneEvent;
        // Only the four parent codes below set a trigger. Any other code leaves NoneEvent, and the
        // method then does nothing.
        switch (request.DocumentType.ParentCode)
        {
            case (int)CommandCode.Receipt:
                // A receipt maps to an offer trigger, and which one depends on the sale system
                // code. Document types with no case here trigger no task.
                triggerType = request.SaleSystemCode == 5 ? UserTaskTriggerType.AfterOfferInvoice : UserTaskTriggerType.AfterOfferReceipt;
                break;
            case (int)CommandCode.Remittance:
                triggerType = UserTaskTriggerType.AfterSaleInvoice;
                break;
            case (int)CommandCode.Sale:
                triggerType = UserTaskTriggerType.AfterSaleReceipt;
                break;
            case (int)CommandCode.Offer:
                triggerType = UserTaskTriggerType.AfterTransferRegistration;
                break;
        }


        if (triggerType != UserTaskTriggerType.NoneEvent)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // A positive balance is labelled debtor and a negative one creditor. The amount is
            // shown without its sign, followed by the base currency name.
            var balance = (await _mediator.Send(new GetCorrespondentBalanceQuery { Code = request.Correspondent.Code }));
            // For example, remained 250 gives "250", the base currency name and the debtor word.
            // Remained -250 gives the same text with the creditor word, and 0 gives "0".
            var remained = balance.Data;
            // Values such as SumNetPrice and DateLocal come from the stored invoice rather than
            // the request, so they reflect what the insert saved.
            var factor = (await _mediator.Send(new GetFactorHeaderQuery { Serial = serial, FiscalYear = request.FiscalYear })).Data;
            // The store list is joined with commas into a single text for the model.
            var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(serial, request.FiscalYear);
            // The model is a list holding one dictionary, and the request's keys are merged into
            // that first entry.
            var robotModel = new List<Dictionary<string, object>>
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
                            { "DocumentDateLocal",factor.DateLocal },
                            { "CurrentDateTime",DateTime.Now.GetSystemDate()},
                            { "AccountBalance",remained==0?"0": Math.Abs(remained) +" "+_tokenHelper.LoginInfo.BaseCurrencyName+" "+ (remained > 0?"بدهکار" : "بستانکار")},
                            { "Stores" ,stores.Join(",") },

                        }
                    };
            // Keys sent with the request are added only when they are not already present, so they
            // never overwrite the standard fields above.
            if (request.RobotModel != null)
            {
                foreach (var item in request.RobotModel.Select(x => x.Key))
                {
                    robotModel[0].TryAdd(item, request.RobotModel[item]);
                }
            }
            // Neither this send nor the queries above receive the cancellation token.
            await _mediator.Send(new ExecuteOnEventUserTaskCommand
            {
                TriggerType = triggerType,
                EventUserCode = issuerUserCode,
                RobotModel = robotModel
            });
        }


    }
}
