/*
 * Validates a document's header fields and item rows before the document is registered, and
 * reports each problem as a translated failure message. Simple property rules check the fiscal
 * year, date, time, currency, summary, items, document type and store. A final rule over the whole
 * object runs the checks that need several fields or repository lookups: monthly count limits,
 * later confirmed documents, reference and number duplicates, per-row checks and a stock check for
 * outgoing documents. When the document number is already taken and the AutoDuplicateSl setting is
 * on, that rule writes a new number into the validated object rather than failing.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Validators;

public class FactorValidator : AbstractValidator<FactorParamDto>
{
    /// <summary>
    /// Reads the login info and settings per rule, so each validation sees the current user's
    /// fiscal year, date range and count limits.
    /// </summary>
    public FactorValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate,
        ITokenHelper tokenHelper, IMediator mediator)
    {
        // The unit of work is taken once here and captured by every async rule, so all repository
        // calls in one validation share that one instance.
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // With CascadeMode.Stop, an empty year skips the remaining checks. A year other than the
        // login's current year fails before the repository is queried.
        RuleFor(c => c.FiscalYear)
            .Cascade(CascadeMode.Stop)
            .NotEmpty()
            .WithMessage(translate.DocumentFiscalYearNotEnteredCorrectly)
            .Equal(tokenHelper.LoginInfo.CurrentYear.ToShort())
            .WithMessage(translate.IssueDocumentPossibleOnlyForCurrentFiscalYear)
            .CustomAsync(async (fiscalYearCode, context, token) =>
            {
                if (!await unitOfWork.FiscalYearRepository.IsEntityExistsAsync(fiscalYearCode))
                    context.AddFailure(translate.GetValue("سال مالی وجود ندارد"));
            });

        // The document date must fall between the start of the fiscal year's first day and
        // 23:59:00 on its last day. A time after 23:59:00 on that last day is rejected.
        RuleFor(c => c.Date)
            .Cascade(CascadeMode.Stop)
            .NotEmpty()
            .WithMessage(translate.GetValue("تاریخ سند وارد نشده"))
            .Custom((date, context) =>
            {
                if (date < (tokenHelper.LoginInfo.StartSalMali.Value.ToShortDateString() + " 00:00:00").ToDateTime()
                    || date > (tokenHelper.LoginInfo.EndSalMali.Value.ToShortDateString() + " 23:59:00").ToDateTime())
                    context.AddFailure(translate.GetValue("تاریخ سند در محدوده سال مالی نمی باشد"));
            });

        // The time must be exactly 8 characters as hours, minutes and seconds. For example,
        // 12:30:45 passes, while 24:00:00 fails the hour limit of 23. Any underscore is rejected
        // by the final pattern.
        RuleFor(c => c.Time)
            .Cascade(CascadeMode.Stop)
            .NotEmpty()
            .WithMessage(translate.GetValue("زمان سند درست وارد نشده است"))
            .Length(8)
            .WithMessage(translate.GetValue("زمان سند درست وارد نشده است"))
            .Custom((time, context) =>
            {
                // Fewer or more than two colons give a part count other than 3 and fail.
                string[] times = time.Split(":");
                if (times.Length != 3 || times[0].ToInt() > 23 ||
                    times[1].ToInt() > 59 || times[2].ToInt() > 59)
                    context.AddFailure(translate.IncorrectTime);
            })
            .Matches("^[^_]*$")
            .WithMessage(translate.GetValue("زمان سند درست وارد نشده است"));

        RuleFor(c => c.CurrencyType)
            .NotEmpty()
            .WithMessage(translate.GetValue("نوع ارز وارد نشده وارد نشده"));

        RuleFor(c => c.Summary)
            .MaximumLength(900)
            .WithMessage(translate.CharactersCountEnteredToDescribeInvoiceIsTooMuchOfAllowed);

        // Documents whose SaleSystemCode is 5 may be saved with no rows.
        RuleFor(c => c.Items)
            .NotEmpty()
            .WithMessage(translate.ThereIsNoRowToRegister)
            .When(c => c.SaleSystemCode != 5);

        RuleFor(c => c.DocumentType)
            .Custom((documentType, context) =>
            {
                // Stops here because the base-code check below needs a valid type.
                if (documentType == null || documentType.Code <= 0)
                {
                    context.AddFailure(translate.GetValue("نوع سند وارد نشده یا نامعتبر است"));
                    return;
                }

                // When the type requires a base, every row needs a positive BaseCode. One row
                // without it fails the whole document once.
                if (documentType.IsBaseRequire &&
                    context.InstanceToValidate.Items.Any(x => !x.BaseCode.HasValue || x.BaseCode.Value <= 0))
                    context.AddFailure(translate.GetValue("کد ریز آرتیکل مبنا وارد نشده است"));
            });

        // A missing or non-positive header store is allowed, because rows can carry their own
        // store code (see the per-row fallback below).
        RuleFor(c => c.Store)
            .CustomAsync(async (store, context, token) =>
            {
                if (store == null || store.Code <= 0)
                    return;

                if (!await unitOfWork.StoreRepository.IsEntityExistsAsync(store.Code))
                    context.AddFailure(translate.GetValue("انبار وجود ندارد"));
            });

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // Returns early because every later check reads the document type; the DocumentType
            // rule has already reported its absence.
            if (command.DocumentType == null || command.DocumentType?.Code <= 0) return;

            (DateTime startDate, DateTime endDate) = command.Date.GetPersianDate().GetDateOfMonth();
            long count = await unitOfWork.BaseFactorRepository.GetCountAsync(startDate, endDate, command.DocumentType.IsSale, command.Serial);
            if (command.DocumentType.IsSale && count >= tokenHelper.LoginInfo.KhCountLimit)
                context.AddFailure(translate.MaxFactorCountLimit);

            if (!command.DocumentType.IsSale && count >= tokenHelper.LoginInfo.AnCountLimit)
                context.AddFailure(translate.MaxAnDocCountLimit);

            if (command.DocumentType.IsInventoryEffectable)
            {
                // Any confirmed document the repository reports for this fiscal year and date
                // blocks registration of an inventory-affecting document. The message includes
                // that count and the date.
                long confirmedCount = await unitOfWork.BaseFactorRepository.GetConfirmedCountAsync(command.FiscalYear, command.Date);
                if (confirmedCount > 0)
                    context.AddFailure(string.Format(translate.Format_NumberOf_DocumentAfterDate_RegisteredNumericalControl_InsertImpossible ,
                        confirmedCount, command.Date.GetSystemDate()));
            }

            // An outgoing warehouse transfer needs a positive destination store.
            if (command.DocumentType.ParentCode == (int)DocumentTypeParent.WareHouseTransferOut && command.ToStoreCode.ToLong() <= 0)
                context.AddFailure(translate.OpponentStoreNotBeenSelected);

            // A positive POS cash desk code requires a document type that affects inventory.
            if (command.PosCashDeskCode.ToInt() > 0 && !command.DocumentType.IsInventoryEffectable)
                context.AddFailure(string.Format(translate.Format_DocumentType_NotEfficientInStockPleaseCorrectItInSettings, command.DocumentType.Name));

            if (command.ReferenceCode.ToLong() > 0)
            {
                // When the public IsDuplicateFactorReferenceCode setting is true, repeated
                // reference codes are allowed. Because of short-circuit evaluation, the repository
                // lookup runs only when that setting is false.
                bool isDuplicateFactorReferenceCode = (await unitOfWork.KeyValueRepository.GetValueAsync("IsDuplicateFactorReferenceCode", "Public", "")).ToBool();
                if (!isDuplicateFactorReferenceCode && await unitOfWork.BaseFactorRepository.IsReferenceCodeExistsAsync(command.ReferenceCode.Value, command.FiscalYear, command.DocumentType.Code, command.Serial))
                    context.AddFailure(translate.CodeAtfIsDuplicate);
            }

            // A null number is checked as 0.
            if (await unitOfWork.BaseFactorRepository.IsNumberExistsAsync(command.FiscalYear, command.DocumentType.Code, command.Number ?? 0, command.Serial))
            {
                // With AutoDuplicateSl on, the duplicate number is replaced by the repository's
                // value instead of failing. A TaxCodeing of 2 changes how that value is chosen.
                if ((await mediator.Send(new GetKeyValueQuery { Key = "AutoDuplicateSl" }, token)).Data.ToBool())
                {
                    int taxCodeing = (await mediator.Send(new GetKeyValueQuery { Key = "TaxCodeing" }, token)).Data.ToInt();
                    command.Number = await unitOfWork.BaseFactorRepository.GetMaxNumberAsync(command.FiscalYear, command.DocumentType.Code, taxCodeing == 2);
                }
                else
                {
                    context.AddFailure(translate.GetValue("شماره سند تکراری می باشد"));
                }
            }

            // i is the 1-based row number used in messages. It advances only at the end of the
            // branch for rows with a product, so a row that fails the product check, or that takes
            // the continue below, leaves the next row with the same number.
            var i = 1;
            foreach (FactorItemParamDto item in command.Items)
            {
                int documentTypeCode = command.DocumentType.ParentCode;
                // TrackingState is a comma-separated list of codes that the inventory checks below
                // read. For example, "1,3" requires a serial, a quantity of 1 and an expire date.
                var stateList = item.Product.TrackingState.ToStringEmpty().Split(",").ToList();
                // Finds a secondary unit for this product and unit code. A null result makes a
                // unit that differs from the product's own unit invalid.
                SecondaryUnitDto? productUnit = command.SecondaryUnits?.FirstOrDefault(x => x.ProductCode == item.Product.Code && x.Code == item.UnitCode);
                // A row's store falls back to the header store only when the header code is
                // positive. If a row has no store and the header has store 3, the row uses 3. If
                // the header has 0, the store is null, and a non-service product fails.
                long? storeCode = item.StoreCode ?? (command.Store?.Code > 0 ? command.Store.Code : null);
                if (!item.Product.IsServices && !storeCode.HasValue)
                    context.AddFailure(translate.GetValue("کد انبار وارد نشده"));
                // A row's own store is checked for existence only when the header has no valid
                // store.
                if ((command.Store?.Code <= 0 || command.Store?.Code == null) && item.StoreCode.HasValue &&
                    !await unitOfWork.StoreRepository.IsEntityExistsAsync(item.StoreCode.Value))
                    context.AddFailure(translate.GetValue("انبار وجود ندارد"));

                if (item.Product == null || item.Product.Code <= 0)
                    context.AddFailure(string.Format(translate.GetValue("ردیف {0} شناسه کالا درست وارد نشده است یا کالای مورد نظر توسط کاربر دیگری حذف شده است"), i));
                else
                {
                    // The fraction is compared by its printed length less the leading "0" and the
                    // separator. So 0.25 counts as 2 digits against DecimalCount.
                    var digitOfDiscount = item.Discount - Math.Truncate(item.Discount);
                    if (digitOfDiscount > 0 && command.CurrencyType.DecimalCount < digitOfDiscount.ToString().Length - 2)
                        context.AddFailure(string.Format(translate.Format_DiscountIRowOfProduct_Incorrect, item.Product.Id));

                    var digitOfSumPrice = item.SumPrice - Math.Truncate(item.SumPrice);
                    if (digitOfSumPrice > 0 && command.CurrencyType.DecimalCount < digitOfSumPrice.ToString().Length - 2)
                        context.AddFailure(string.Format(translate.Format_SumPriceInRowOfProduct_Incorrect, item.Product.Id));

                    var digitOfTax = item.Tax - Math.Truncate(item.Tax);
                    if (digitOfTax > 0 && command.CurrencyType.DecimalCount < digitOfTax.ToString().Length - 2)
                        context.AddFailure(string.Format(translate.Format_TaxInRowOfProduct_Incorrect, item.Product.Id));

                    var digitOfToll = item.Toll - Math.Truncate(item.Toll);
                    if (digitOfToll > 0 && command.CurrencyType.DecimalCount < digitOfToll.ToString().Length - 2)
                        context.AddFailure(string.Format(translate.Format_TollInRowOfProduct_Incorrect, item.Product.Id));

                    if (item.ProductSerialNumber.ToStringEmpty().Contains("'"))
                        context.AddFailure(string.Format(translate.GetValue("استفاده از کاراکتر ' در سریال کالا در ردیف مربوط به کالای {0} مجاز نمی باشد"), i));

                    // A product marked as not for sale cannot appear on sale, purchase or
                    // pre-invoice documents.
                    if (!item.Product.CanSale && (DocumentTypeParent)documentTypeCode is DocumentTypeParent.Sale or DocumentTypeParent.Purchase or DocumentTypeParent.PreInvoice)
                        context.AddFailure(string.Format(translate.Format_Row_ProductCantSale, i));

                    if (!item.Product.CanReturn && (DocumentTypeParent)documentTypeCode is DocumentTypeParent.ReturnSale)
                        context.AddFailure(string.Format(translate.Format_Row_ProductCantReturn, i));

                    if (item.Qty <= 0)
                        context.AddFailure(string.Format(translate.Format_Row_ValueNotEnteredCorrectly, i));

                    if (item.UnitCode != item.Product.UnitCode && productUnit == null)
                        context.AddFailure(string.Format(translate.Format_Row_ProductUnitNotValid, i));


                    // Price checks are skipped for quantity-only registration. Each break leaves
                    // the whole row loop, so later rows are not checked, but the stock check after
                    // the loop still runs.
                    if (!command.IsQtyRegistration)
                    {
                        if (item.SumPrice <= 0 && !command.IsAllowZeroPrice)
                        {
                            context.AddFailure(string.Format(translate.Format_Row_PriceNotEnteredCorrectly, i));
                            break;
                        }

                        if (item.SumPrice < item.Discount)
                        {
                            context.AddFailure(string.Format(translate.Format_Row_DiscountIsMoreThenProductPrice, i));
                            break;
                        }
                    }

                    // Tracking and expire dates longer than 10 characters are rejected.
                    if (item.ProductTrackingDate.IsNotEmpty() && item.ProductTrackingDate.Length > 10)
                        context.AddFailure(string.Format(translate.Format_Row_ValueEnteredForTrackingDateNotValid, i));

                    if (item.ProductExpireDate.IsNotEmpty() && item.ProductExpireDate.Length > 10)
                        context.AddFailure(string.Format(translate.Format_Row_ValueEnteredForExpireDateNotValid, i));

                    // The tracking-code requirements apply only to document types that affect
                    // inventory.
                    if (command.DocumentType.IsInventoryEffectable)
                    {
                        if (stateList.Contains("1") && item.Qty != 1)
                            context.AddFailure(string.Format(translate.Format_Row_Product_ValueEnteredForSerialProductMustBe1, i));

                        if (item.ProductTrackingCode.IsEmpty() && stateList.Contains("5"))
                            context.AddFailure(string.Format(translate.Format_Row_Product_RequiredProductTrackingCode_RegisterImpossible, i, item.Product.Name));

                        if (item.ProductSerialNumber.IsEmpty() && stateList.Contains("1"))
                            context.AddFailure(string.Format(translate.Format_Row_Product_RequiredProductSerial_RegisterImpossible, i, item.Product.Name));

                        if (item.ProductSerialNumber.IsEmpty() && stateList.Contains("2"))
                            context.AddFailure(string.Format(translate.Format_Row_Product_RequiredProductPart_RegisterImpossible, i, item.Product.Name));

                        if (item.ProductExpireDate.IsEmpty() && stateList.Contains("3"))
                            context.AddFailure(string.Format(translate.Format_Row_Product_RequiredProductExpireDate_RegisterImpossible, i, item.Product.Name));

                        if (item.ProductTrackingDate.IsEmpty() && stateList.Contains("4"))
                            context.AddFailure(string.Format(translate.Format_Row_Product_RequiredProductTrackingDate_RegisterImpossible, i, item.Product.Name));
                    }

                    if (item.BaseCode.ToLong() > 0)
                    {
                        if (command.DocumentType.ParentCode == (int)DocumentTypeParent.TaxPayersCancel)
                        {
                            var baseFilterCanceledDto = await unitOfWork.BaseFactorRepository.GeBaseFactorCanceledAsync(item.BaseCode.Value);
                        }
                        // When the base document is not found, continue skips the rest of this
                        // row, including the date, quantity and row-number steps.
                        var baseBaseFactorDto = await unitOfWork.BaseFactorRepository.GeBaseFactorAsync(item.BaseCode.Value);
                        if (baseBaseFactorDto == null)
                        {
                            context.AddFailure(string.Format(translate.Format_Row_BaseDocumentExists, i));
                            continue;
                        }

                        // Adds the base document's stored time to its date, so the comparison uses
                        // full date and time. For example, a base at 08:15:00 fails against a
                        // document at 08:00:00 on the same day.
                        var times = baseBaseFactorDto.Time.Split(":");
                        baseBaseFactorDto.Date = baseBaseFactorDto.Date.Date.AddHours(times[0].ToLong()).AddMinutes(times[1].ToLong()).AddSeconds(times[2].ToLong());
                        if (baseBaseFactorDto.Date > command.Date)
                            context.AddFailure(string.Format(translate.Format_Row_BaseDocumentDateCouldNotLargerThanDocumentDate, i));

                        // The row's quantity in the main unit may not exceed the quantity still
                        // remaining on the base document.
                        decimal qtyBase = await unitOfWork.BaseFactorRepository.GetBaseQtyAsync(item.BaseCode.Value);
                        if (qtyBase < item.QtyInMainUnit)
                            context.AddFailure(string.Format(translate.GetValue("نمی توانید بیشتر از مانده مبنا به مقدار خروج کالا اضافه کنید"), i));
                    }

                    i++;
                }
            }


            // The stock check applies only outside shop mode, to outgoing, inventory-affecting
            // documents that have rows.
            if (!command.IsShopMode && command.DocumentType.IsInventoryEffectable
                                    && command.Items.Any() && command.DocumentType.StateInOut == Enums.Sale.DocumentType.StateInOut.Out)
            {
                bool isAllowQtyDec = (await mediator.Send(new GetKeyValueQuery { Key = "AnbarAllowNegative" }, token)).Data.ToBool();
                // If the AnbarAllowNegative setting is on, negative stock is permitted and the
                // rule ends here.
                if (isAllowQtyDec) return;

                // Rows are grouped by their effective store, which is the row store or else the
                // header store. Groups with a null or non-positive key are skipped.
                var itemGroupByStore = command.Items.GroupBy(x => x.StoreCode ?? command.Store?.Code);
                foreach (IGrouping<long?, FactorItemParamDto> group in itemGroupByStore)
                {
                    if (group.Key != null && group.Key > 0)
                    {
                        var storeCode = group.Key.Value;
                        var items = group.ToList();
                        // The repository returns the remaining quantity per item for this store,
                        // date, direction, year and serial. Only results below zero are reported.
                        var itemsResult = await unitOfWork.BaseFactorRepository.GetRemainedByItemAsync(items, command.Date, storeCode, (int)command.DocumentType.StateInOut, command.FiscalYear, command.Serial);
                        var minusQtyItems = itemsResult.Where(x => x.QtyRemained < 0);
                        foreach (FactorItemRemainedDto remained in minusQtyItems)
                        {
                            // Row numbers are 1-based positions within this store's group, not
                            // within the whole item list. For example, if group rows [A, B, A]
                            // leave A negative, the rows are listed as "1، 3".
                            List<int> productRow = items.Select((fi, index) => new { fi, index }).Where(x => x.fi.Product.Code == remained.ProductCode && storeCode == remained.StoreCode).Select(x => x.index + 1).ToList();
                            if (productRow.Count > 0)
                                context.AddFailure(string.Format(translate.GetValue("موجودی کالای {0} در انبار {1} در تاریخ {2} در ردیف(های) {3} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید")
                                    , remained.ProductName, remained.StoreName, command.Date.GetSystemDate(), string.Join("، ", productRow)));
                        }
                    }
                }
            }
        });
    }
}
