/*
 * Translates fixed interface texts into the caller's language by looking them up in dictionaries
 * keyed as language|text. InitDictionary fills TokenList from the supplied entries. GetValue picks
 * the language from the X-User-Token header, then the lang cookie, then "fa", and returns the
 * stored value or the text unchanged. Texts that have no entry in any language are gathered in
 * NoTokenList, which GetNoTokenList exposes and EmptyNoTokenList clears. Each read-only property
 * passes one fixed Persian source text to GetValue on every read, so its result follows the
 * language of the current request.
 */
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Models;
using System.Collections.Concurrent;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Helper;
public partial class Translate : ITranslate
{
    /// <summary>
    /// Gives GetValue access to the current request's headers and cookies. HttpContext is null when
    /// no request is in progress, and GetValue then falls back to the default language.
    /// </summary>
    private readonly IHttpContextAccessor _httpContextAccessor;
    public Translate(IHttpContextAccessor httpContextAccessor)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    /// <summary>
    /// Returns the dictionary instance itself, not a snapshot, so any entry a caller adds or
    /// removes changes what GetValue finds from then on.
    /// </summary>
    public ConcurrentDictionary<string, string> GetTokenList()
    {
        return TokenList;
    }

    /// <summary>
    /// Exposes the texts that GetValue could not find under any language. Each key is "|" followed
    /// by the text, and each value is null.
    /// </summary>
    public ConcurrentDictionary<string, string> GetNoTokenList()
    {
        return NoTokenList;
    }

    /// <summary>
    /// Empties the collection of unknown texts. Texts requested again after this are recorded
    /// afresh.
    /// </summary>
    public void EmptyNoTokenList()
    {
        NoTokenList.Clear();
    }

    /// <summary>
    /// Resolves a source text in two stages. First it checks whether the text exists in TokenList
    /// under any language. If it does, it builds the key for the current language and returns the
    /// stored value, or the text itself when that language lacks it. If it does not, it records the
    /// text in NoTokenList and returns it unchanged.
    /// </summary>
    public string GetValue(string token)
    {
        // An empty token gives an empty string and is never recorded as unknown.
        if (token.IsEmpty()) return string.Empty;

        // Scans every entry on each call and compares the part after the first '|' with the token,
        // both trimmed. For example, the key "en|Save" matches the token " Save ".
        if (TokenList.Any(x => x.Key.Split('|')[1].Trim() == token.Trim()))
        {
            TGn_LoginInfo? LoginInfo = null;
            // Reads the X-User-Token header through null-conditional access, so this line does not
            // throw when there is no request. The value is then normalised with ToStringEmpty.
            var splited_header = _httpContextAccessor?.HttpContext?.Request?.Headers["X-User-Token"].ToStringEmpty();
            // Only values that begin with '{' are treated as JSON. Any other header content leaves
            // LoginInfo null, so the cookie or default language decides.
            if (splited_header.IsNotEmpty() && splited_header.StartsWith("{"))
            {
                LoginInfo = JsonSerializer.Deserialize<TGn_LoginInfo>(splited_header);
            }

            // "fa" is used when neither the header nor the cookie yields a language.
            var defaultLang = "fa";
            if (_httpContextAccessor.HttpContext == null)
            {
                defaultLang = "fa";
            }
            else
            {
                // The lang cookie is consulted only inside a request. TryGetValue returning false
                // leaves the default in place.
                if (_httpContextAccessor.HttpContext?.Request.Cookies.TryGetValue("lang", out string? _langStr) ?? false)
                {
                    try
                    {

                        // The cookie holds Base64 text. A FormatException raised while decoding it
                        // is swallowed below, which keeps the default language.
                        var _lang = _langStr.FromEncodingBase64String();
                        // Only a decoded value exactly two characters long replaces the default.
                        // Any other length is ignored.
                        if (_lang != null && _lang.Length == 2)
                        {
                            defaultLang = _lang.ToLower();
                        }
                    }
                    catch (FormatException) { }
                }
            }
            // The header's Language wins over the cookie and the default. For example, Language
            // "EN" and token "Save" give the key "en|Save". The language part is lowercased to
            // match InitDictionary, but the text part is used exactly as passed.
            var token_lang_key = (LoginInfo?.Language ?? defaultLang).ToLower() + "|" + token;
            if (TokenList.TryGetValue(token_lang_key, out var value))
            {
                return value;
            }
            else
            {
                // The text exists in some other language but not in this one, so the untranslated
                // source text is shown instead.
                return token;
            }
        }
        else
        {
            // Any exception while recording the unknown text is swallowed, so the text is still
            // returned to the caller.
            try
            {
                // Keys carry a leading '|' so they have the same shape as language|text with an
                // empty language. The null value is never used for lookups.
                if (NoTokenList.ContainsKey("|" + token).Not())
                {
                    NoTokenList.TryAdd("|" + token, null!);
                }
            }
            catch (Exception) { }
            return token;
        }
    }

    /// <summary>
    /// Replaces all of TokenList's contents with the given entries. Each key is the entry's Lang,
    /// passed through ToStringEmpty and lowercased, then '|', then its Name. Name is left
    /// unchanged, so matching on the text part stays case-sensitive. When two entries produce the
    /// same key, TryAdd keeps the first and silently drops the later one.
    /// </summary>
    public void InitDictionary(List<DictionaryDto> dictionaries)
    {
        TokenList.Clear();
        foreach (var dic in dictionaries)
        {
            TokenList.TryAdd(dic.Lang.ToStringEmpty().ToLower() + "|" + dic.Name, dic.Value);
        }
    }
    /// <summary>
    /// Trims the text and replaces Arabic yeh (U+064A) with Persian yeh (U+06CC) and Arabic kaf
    /// (U+0643) with Persian keheh (U+06A9). Persian text typed on an Arabic layout then compares
    /// equal to its Persian form.
    /// </summary>
    public static string ConvertArabicToPersian(string text)
    {
        return text.Trim().Replace('ي', 'ی').Replace('ك', 'ک');
    }

    /// <summary>
    /// Each property like this looks its text up again on every read, so its value is never cached.
    /// The Persian string is the lookup key and must equal a dictionary entry's Name character for
    /// character. When there is no such entry, the Persian string itself is returned.
    /// </summary>
    public string CreateCommercialBookWasSuccessful => GetValue("دفتر الکترونیکی با موفقیت ذخیره شد");

    public string DeleteCommercialBookWasSuccessful => GetValue("دفتر الکترونیکی با موفقیت حذف شد");

    public string ConfirmCommercialBookWasSuccessful => GetValue("دفتر الکترونیکی با موفقیت تایید شد");

    public string RetConfirmCommercialBookWasSuccessful => GetValue("دفتر الکترونیکی با موفقیت برگشت تایید شد");

    public string Opening => GetValue("افتتاحیه");

    public string CloseAccount => GetValue("بستن حساب");

    public string Closing => GetValue("اختتامیه");

    public string NormalDocument => GetValue("سند عادی");

    public string OriginAccount => GetValue("حساب مبدا");

    /// <summary>
    /// Moain, like Tafsil and Kol below, is kept as the odd name it stands as. The Persian source
    /// text alone decides which entry is looked up.
    /// </summary>
    public string Moain => GetValue("معین");

    public string Tafsil => GetValue("تفصیل");

    public string CostCenter => GetValue("مرکز هزینه");

    public string Project => GetValue("پروژه");

    public string DestinationAccount => GetValue("حساب مقصد");

    public string TransferAccountAlarmMessage => GetValue("با انجام انتقال آرتیکل ها از حساب مبدا به مقصد دیگر امکان بازگشت وجود ندارد");

    public string Transfer => GetValue("انتقال");

    public string ArticlesCount => GetValue("تعداد آرتیکل ها");

    public string AccountingDocuments => GetValue("اسناد حسابداری");

    public string KolCode => GetValue("کد کل");

    public string KolName => GetValue("نام کل");

    public string MoainCode => GetValue("کد معین");

    public string MoainName => GetValue("نام معین");

    public string DebtorFlow => GetValue("گردش بدهکار");

    public string CreditorFlow => GetValue("گردش بستانکار");

    public string DebtorRemained => GetValue("مانده بدهکار");

    public string CreditorRemained => GetValue("مانده بستانکار");

    public string CurrencyDebtorFlow => GetValue("گردش بدهکار ارز");

    public string CurrencyCreditorFlow => GetValue("گردش بستانکار ارز");

    public string CurrencyDebtorRemained => GetValue("مانده بدهکار ارزی");

    public string CurrencyCreditorRemained => GetValue("مانده بستانکار ارزی");

    public string CurrencyName => GetValue("نام ارز");

    public string CurrencyRate => GetValue("نرخ ارز");

    public string Summary => GetValue("شرح");

    public string ConfirmAll => GetValue("تایید همه");

    public string ConfirmSelected => GetValue("تایید انتخاب شده ها");

    public string BankList => GetValue("لیست بانک ها");
    /// <summary>
    /// A short generic text such as this one is a single key shared by every caller that uses this
    /// property.
    /// </summary>
    public string Code => GetValue("کد");

    public string MoainAccount => GetValue("حساب معین");

    public string ConflictStartDate => GetValue("تاریخ شروع مغایرت گیری");

    public string CreationDate => GetValue("تاریخ ایجاد");

    public string AccountBalanceInAdvance => GetValue("مانده حساب از قبل");

    public string NumberOfListRecords => GetValue("تعداد رکورد لیست");

    public string Conflict => GetValue("مغایرت گیری");

    public string EnterBankFlow => GetValue("ورود اطلاعات گردش بانکی");

    /// <summary>
    /// The key includes the parentheses and the spaced period exactly as written, so a dictionary
    /// Name lacking either would not match.
    /// </summary>
    public string EnterConflictList => GetValue("لیست مغایرت را وارد نمایید . (از تاریخ)");

    public string FromDate => GetValue("از تاریخ");

    public string ToDate => GetValue("تا تاریخ");

    public string Go => GetValue("برو");

    public string BankConflictList => GetValue("لیست مغایرت بانکی");

    public string TransactionDate => GetValue("تاریخ تراکنش");

    public string TransactionSummary => GetValue("شرح تراکنش");

    public string Debtor => GetValue("بدهکار");

    public string Creditor => GetValue("بستانکار");

    public string Remained => GetValue("مانده");

    public string Operation => GetValue("عملیات");

    public string DeleteFromDate => GetValue("حذف از تاریخ");

    public string TafsilAccount => GetValue("حساب تفصیل");

    public string StartDate => GetValue("تاریخ شروع");

    public string DefaultTemplate => GetValue("الگوی پیش فرض");

    public string ImportListOnlyFromFile => GetValue("ورود لیست فقط از فایل");

    public string Yes => GetValue("بله");

    public string CreateRelation => GetValue("ایجاد رابطه");

    public string CreateOneWayRelation => GetValue("ایجاد رابطه یکطرفه");

    public string DeleteRelation => GetValue("حذف رابطه");

    public string DateAndTimeIsReversed => GetValue("تاریخ و ساعت فایل به صورت معکوس می باشد");

    public string Passed => GetValue("پاس شده ها");

    public string NotPassed => GetValue("پاس نشده ها");

    public string SendAllRows => GetValue("ارسال تمام سطرها");

    public string BankFlowList => GetValue("لیست گردش بانک");

    public string AccountingFlowList => GetValue("لیست گردش حسابداری");

    public string CalculationBasisDate => GetValue("تاریخ مبنای محاسبه");

    /// <summary>
    /// A long sentence is still one key. Any change to its wording or spacing makes it unknown and
    /// sends it to NoTokenList.
    /// </summary>
    public string InsertCurrencyInfo => GetValue("برای شروع نام ارز تاریخ مبنا و نرخ ارز را مشخص کنید سپس بر روی دکمه ادامه کلیک کنید");

    public string CloseTemporaryAccounts => GetValue("بستن حساب های موقت");

    public string IssuanceClosingDocument => GetValue("صدور سند اختتامیه");

    public string IssuanceOpeningDocument => GetValue("صدور سند افتتاحیه");

    public string SaveClosingDocument => GetValue("ثبت سند اختتامیه");

    public string SaveOpeningDocument => GetValue("ثبت سند افتتاحیه");

    public string TransferToAccountingDocumentForm => GetValue("انتقال به فرم سند حسابداری");

    public string SaveCloseTemporaryAccounts => GetValue("ثبت سند بستن حساب های موقت");

    public string Account => GetValue("حساب");

    public string Click => GetValue("کلیک کنید");

    public string New => GetValue("جدید");

    public string Edit => GetValue("ویرایش");

    public string Delete => GetValue("حذف");

    public string Cancel => GetValue("انصراف");

    public string Continuation => GetValue("ادامه");

    public string Back => GetValue("بازگشت");

    public string Register => GetValue("ثبت");

    /// <summary>
    /// Cancel2 uses a different source text from Cancel, so the two are translated through separate
    /// dictionary entries.
    /// </summary>
    public string Cancel2 => GetValue("لغو");

    public string UnSelectedList => GetValue("لیست انتخاب نشده ها");

    public string SelectedList => GetValue("لیست انتخاب شده ها");

    public string Date => GetValue("تاریخ");

    public string Bank => GetValue("بانک");

    public string Row => GetValue("ردیف");

    public string Description => GetValue("توضیحات");

    public string All => GetValue("همه");

    public string DocumentNumber => GetValue("شماره سند");

    public string TrackingDate => GetValue("تاریخ پیگیری");

    /// <summary>
    /// TrackingCode2 has its own key, separate from TrackingDate above.
    /// </summary>
    public string TrackingCode2 => GetValue("کد پیگیری");

    public string Report => GetValue("گزارش");

    public string Accounting => GetValue("حسابداری");

    public string AccountingWarehouse => GetValue("حسابداری انبار");

    public string BankAccount => GetValue("حساب بانکی");

    public string BankConflict => GetValue("مغایرت بانکی");

    public string Branch => GetValue("شعبه");

    public string BuyAndSell => GetValue("خرید و فروش");

    public string CheckBook => GetValue("دفتر چک");

    public string Control => GetValue("کنترل");

    public string ContractTypes => GetValue("انواع قرارداد");

    public string CostTypes => GetValue("انواع هزینه");

    public string CreditInWarehouse => GetValue("اعتبار در انبار");

    public string CurrencyTypes => GetValue("انواع ارز");

    public string Insert => GetValue("ایجاد");

    public string EducationTypes => GetValue("انواع تحصیلات");

    public string Funder => GetValue("تنخواه دار");

    public string General => GetValue("عمومی");

    public string GoodsAndServicesGroup => GetValue("گروه کالا و خدمات");

    public string IncomeTypes => GetValue("انواع درآمد");

    public string InformationBase => GetValue("اطلاعات پایه");

    public string InsuranceJobsTypes => GetValue("انواع شغل بیمه");

    public string LoginFromWatchDevice => GetValue("ورود از دستگاه ساعت");

    public string Management => GetValue("مدیریت");

    public string ManualLogin => GetValue("ورود دستی");

    public string MeasurementUnit => GetValue("واحد سنجش");

    public string Payment => GetValue("پرداخت");

    public string People => GetValue("اشخاص");

    public string PeopleGroup => GetValue("گروه اشخاص");

    public string PersonnelRules => GetValue("احکام کارمندان");

    public string Reports => GetValue("گزارشات");

    public string Receive => GetValue("دریافت");

    /// <summary>
    /// The slash form here and the "and" form in ReceiveAndPayment are distinct keys and need
    /// separate entries.
    /// </summary>
    public string Receive_Payment => GetValue("دریافت/پرداخت");

    public string ReceiveAndPayment => GetValue("دریافت و پرداخت");

    public string RightAndSalary => GetValue("حقوق و دستمزد");

    public string SalaryFactors => GetValue("عوامل حقوق");

    public string SummaryForm => GetValue("صورتخلاصه");

    public string SystemCoefficients => GetValue("ضرایب سیستم");

    public string Workshops => GetValue("کارگاه ها");

    public string CopyList => GetValue("کپی لیست");

    public string BuyGoods => GetValue("خرید کالا");

    public string SaleGoods => GetValue("فروش کالا");

    public string ArticlesList => GetValue("لیست آرتیکل ها");

    public string DiscountList => GetValue("لیست تخفیف");

    public string LegalList => GetValue("لیست حقوقی");

    public string PaymentsList => GetValue("لیست پرداخت ها");

    public string PriceList => GetValue("لیست قیمت");

    public string ShoppingCenterList => GetValue("لیست مراکز خرید و فروش");

    public string ReceivesList => GetValue("لیست دریافت ها");

    public string Pre_Invoice => GetValue("پیش فاکتور");

    public string BuyInvoice => GetValue("فاکتور خرید");

    public string CashRegisterInvoice => GetValue("فاکتور صندوق فروشگاهی");

    public string SaleInvoice => GetValue("فاکتور فروش");

    public string AccountingOpeningManualDocument => GetValue("سند دستی افتتاحیه حسابداری");

    public string CashRegisterDocuments => GetValue("اسناد صندوق فروشگاهی");

    public string CashRegisterClosingDocuments => GetValue("اسناد بستن صندوق فروش");

    public string FundDocuments => GetValue("اسناد تنخواه");

    public string NewDocument => GetValue("سند جدید");
    public string ReferenceDocuments => GetValue("اسناد مرجع");

    public string WarehouseEntryDocument => GetValue("سند ورود انبار");

    public string WarehouseExitDocument => GetValue("سند خروج انبار");

    public string WarehouseOpeningDocument => GetValue("اسناد افتتاحیه انبار");

    public string WarehouseClosingDocument => GetValue("اسناد اختتامیه انبار");

    public string EndOfYearAccountingOperation => GetValue("عملیات پایان سال حسابداری");

    public string AccountingReports => GetValue("گزارشات حسابداری");

    public string CurrencyExchange => GetValue("تسعیر ارز");

    public string Ledger => GetValue("دفتر کل");

    public string Journal => GetValue("دفتر روزنامه");

    public string SummaryDocument => GetValue("سند خلاصه");

    public string TafsilTurnover => GetValue("گردش تفصیلی");

    public string Level => GetValue("تراز");

    public string LedgerOfReferenceDocuments => GetValue("دفتر کل اسناد مرجع");

    public string JournalOfReferenceDocuments => GetValue("دفتر روزنامه اسناد مرجع");

    public string ChapterOfAccounts => GetValue("سر فصل حسابها");

    public string FinancialStatement => GetValue("صورت مالی");

    public string CostCenterAndProjectReports => GetValue("گزارشات مرکز هزینه و پروژه");

    public string ServiceLocation => GetValue("محل خدمت");

    public string ReceiptAndPaymentReports => GetValue("گزارشات دریافت و پرداخت");

    /// <summary>
    /// This differs from ReceiptAndPaymentReports only by one word, and each needs its own entry.
    /// </summary>
    public string ReceiptPaymentReports => GetValue("گزارشات دریافت پرداخت");

    public string TreasuryCashDeskAccountTurnover => GetValue("گردش حساب صندوق خزانه");

    public string BankReports => GetValue("گزارشات بانک");

    public string BankTurnover => GetValue("گردش بانک");

    public string ChecksDue => GetValue("سررسید چک ها");

    public string ExpenseAndIncomeReports => GetValue("گزارشات هزینه و درآمد");

    public string ExpenseAndIncome => GetValue("هزینه و درآمد");

    public string WarehouseReports => GetValue("گزارشات انبار");

    public string CommodityTurnoverRports => GetValue("گزارشات گردش کالا");

    public string InventoryOfGoods => GetValue("موجودی کالاها");

    public string CardexOfGoods => GetValue("کاردکس کالاها");

    public string RialTurnoverOfGoods => GetValue("گردش ریالی کالا");

    public string ProductExpireDateReport => GetValue("گزارش تاریخ انقضای کالا");

    public string WarehouseDocumentReports => GetValue("گزارشات اسناد انبار");

    public string WarehouseDocuments => GetValue("اسناد انبار");

    public string PurchaseAndSaleReports => GetValue("گزارشات خرید و فروش");

    public string AccountTurnover => GetValue("گردش حساب");

    public string PurchaseAndSaleDocumentReports => GetValue("گزارشات اسناد خرید و فروش");

    public string PurchaseAndSaleDocument => GetValue("اسناد خرید و فروش");

    public string PurchaseAndSaleTurnover => GetValue("گردش خرید و فروش کالا");

    public string GrossProfitAndLossReport => GetValue("گزارش سود و زیان ناخالص");

    public string SeasonalReport => GetValue("گزارش فصلی");

    public string StoreReports => GetValue("گزارشات فروشگاهی");

    /// <summary>
    /// The singular form here and the plural CardexOfGoods are separate keys.
    /// </summary>
    public string CardexOfGood => GetValue("کاردکس کالا");

    public string GrossProfitAndLoss => GetValue("سود و زیان ناخالص");

    public string DebitCreditList => GetValue("لیست بدهکاران و بستانکاران");

    public string CorrespondantTurnover => GetValue("گردش حساب اشخاص");

    public string CorrespondantReports => GetValue("گزارشات اشخاص");

    public string CompanyName => GetValue("نام شرکت");

    public string StoreName => GetValue("نام فروشگاه");

    public string YouAlreadyRegisteredValtelixShopApp => GetValue("شما قبلا در اپلیکیشن مدیریت فروشگاه قیاس شاپ ثبت نام نموده اید");

    public string YouAlreadyRegisteredValtelixCloud => GetValue("شما قبلا در سامانه ابری قیاس ثبت نام نموده اید");

    public string YouInviteToValtelixShopApp => GetValue("شما به اپلیکیشن مدیریت فروشگاه قیاس شاپ دعوت شده اید");

    public string YouInviteToValtelixCloud => GetValue("شما به سامانه ابری قیاس دعوت شده اید");

    public string ImpossibilityToPerformOperations => GetValue("عدم امکان اجرای عملیات");

    public string MainPage => GetValue("صفحه اصلی");

    public string NotDefinedInLanguageDictionary => GetValue("در دیکشنری زبان تعریف نشده است");

    public string ReturnToPage => GetValue("بازگشت به صفحه");

    public string Tittle => GetValue("عنوان");

    public string OnlineUsers => GetValue("کاربران آنلاین");

    public string SelectBranch => GetValue("انتخاب شعبه");

    public string Setting => GetValue("تنظیمات");

    public string SoftwareOwnerProfile => GetValue("مشخصات مالک نرم افزار");

    public string UserProfile => GetValue("پروفایل کاربر");

    /// <summary>
    /// The whole instruction sentence is one lookup key. When untranslated, it is returned in full
    /// in Persian.
    /// </summary>
    public string ViewOrEditUserProfileWithoutSignout => GetValue("با کلیک بر روی این قسمت شما می توانید مشخصات کاربر را مشاهده یا ویرایش کنید بدون خروج از نرم افزار صفحه را قفل کنید از نرم افزار خارج شوید");

    /// <summary>
    /// The Latin "Tcp" suffix is part of the key. Because the text part is matched
    /// case-sensitively, an entry spelled "TCP" would not match.
    /// </summary>
    public string MellatPosTcp => GetValue("پوز ملت Tcp");

    public string IranKishPosTcp => GetValue("پوز ایران کیش Tcp");

    public string SamanPosTcp => GetValue("پوز سامان Tcp");

    public string PrintCheck => GetValue("چاپ چک");

    public string RenameList => GetValue("تغیر نام لیست");

    public string ConfirmDocument => GetValue("تایید سند");

    public string PrintDocument => GetValue("چاپ سند");

    public string ConvertToTemporary => GetValue("تبدیل به موقت");

    public string ConvertToDefinitive => GetValue("تبدیل به قطعی");

    public string ConvertToNote => GetValue("تبدیل یاداشت");

    public string ConvertToUltimate => GetValue("تبدیل نهایی");

    public string DefinTreasuryCashDesk => GetValue("تعریف صندوق خزانه داری");

    public string DoneSuccessfully => GetValue("با موفقیت انجام شد");

    public string ExitRequest => GetValue("درخواست خروج");

    public string LoginRequest => GetValue("درخواست ورود");

    public string ConvertToRial_Warehouse => GetValue("ریالی کردن انبار");

    public string ReturnConfirm => GetValue("برگشت تایید");

    public string ReturnFromDefinitive => GetValue("بازگشت از قطعی");

    public string ReturnFromControl => GetValue("برگشت از کنترل");

    public string ReturnSale => GetValue("مرجوعی فروش");

    public string ReturnFromSale => GetValue("برگشت از فروش");

    public string ReturnBuy => GetValue("مرجوعی خرید");

    public string ReturnFromBuy => GetValue("برگشت از خرید");

    public string TemporaryRegister => GetValue("ثبت موقت");

    public string RegisterFunction => GetValue("ثبت کارکرد");

    public string RegisterNote => GetValue("ثبت یادداشت");

    public string ResolveConflict => GetValue("رفع مغایرت گیری");

    /// <summary>
    /// MellatPos has a different key from MellatPosTcp, so each is translated separately.
    /// </summary>
    public string MellatPos => GetValue("پوز ملت");

    public string CombinedReviewAccounting => GetValue("مرورترکیبی حسابداری");

    public string CombinedReviewBuyAndSale => GetValue("مرور ترکیبی خرید و فروش");

    public string CombinedReviewWarehouse => GetValue("مرور ترکیبی انبار");

    public string DefinCardReader => GetValue("تعریف کارتخوان");

    public string DefinCheckBook => GetValue("تعریف دسته چک");

    public string DefinGoodsAndServices => GetValue("تعریف کالا و خدمات");

    public string DefinHeading => GetValue("تعریف سرفصل");

    public string DefinNotification => GetValue("تعریف اعلانات");

    public string DefinOrganizationalPosition => GetValue("تعریف پست سازمانی");

    public string DefinTafsils => GetValue("تعریف تفصیل ها");

    public string DefinUser => GetValue("تعریف کاربر");

    public string DefinWarehouse => GetValue("تعریف انبار");

    public string DescripAccountingStandard => GetValue("شرح استاندارد حسابداری");

    public string DisplayTurnovers => GetValue("نمایش گردش ها");

    public string IssuanceAccountingDocument => GetValue("صدور سند حسابداری");

    public string IssuanceAccountingOpeningDocument => GetValue("صدور سند افتتاحیه حسابداری");

    public string IssuanceFundDocument => GetValue("صدور سند تنخواه");

    public string IssuanceSalaryReceipt => GetValue("صدور فیش حقوقی");

    public string ManageAccountingDocuments => GetValue("مدیریت اسناد حسابداری");

    public string ManageBuyAndSaleDocuments => GetValue("مدیریت اسناد خرید و فروش");

    public string ManageFinancialCourse => GetValue("مدیریت دوره مالی");

    public string ManageFundDocuments => GetValue("مدیریت اسناد تنخواه");

    public string ManageReceiveAndPaymentDocuments => GetValue("مدیریت اسناد دریافت و پرداخت");

    public string ManageWarehouseDocuments => GetValue("مدیریت اسناد انبار");

    public string OpenCloseCashRegister => GetValue("باز کردن بستن صندوق فروش");

    public string Print => GetValue("چاپ");

    public string RialReviewWarehouse => GetValue("مرور ریالی انبار");

    public string ReviewAccoutingStepByStep => GetValue("مرور پله ای حسابداری");

    public string TransferBetweenCashDesks => GetValue("انتقال وجه بین صندوق ها و بانک ها");

    /// <summary>
    /// Like every property here, this returns the Persian source text unchanged when the current
    /// language has no entry. It also records the text in NoTokenList when no language has one.
    /// </summary>
    public string Installment => GetValue("تسویه اقساط");
}
