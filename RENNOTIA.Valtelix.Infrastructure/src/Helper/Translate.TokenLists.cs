/*
 * Supplies user-facing validation and status messages as read-only properties of the ITranslate
 * implementation. Each property passes its Persian source text to GetValue and returns whatever
 * that call produces, so the text is the only input GetValue receives. Two static concurrent
 * dictionaries are declared here and shared across all instances.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using System.Collections.Concurrent;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    public partial class Translate :ITranslate
    {
        /// <summary>
        /// Static, so one dictionary is shared by every Translate instance; ConcurrentDictionary
        /// lets concurrent requests read and add entries without external locking.
        /// </summary>
        private static ConcurrentDictionary<string, string> TokenList = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Has the same static lifetime and thread-safe access as TokenList.
        /// </summary>
        private static ConcurrentDictionary<string, string> NoTokenList = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Expression-bodied, so GetValue runs on every read rather than once. Texts containing {0}
        /// are composite format templates: the caller fills the placeholder, here an article code,
        /// for example with string.Format.
        /// </summary>
        public string TrsArticleLink_Change_FromCostCenter => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر حساب مرکز هزینه وجود ندارد");
        public string TrsArticleLink_Change_FromProject => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر حساب پروژه وجود ندارد");
        public string TrsArticleLink_Change_BankName => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر نام بانک وجود ندارد");
        public string TrsArticleLink_Change_CurrencyRate => GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر نرخ ارز وجود ندارد");
        public string Format_ProductSubUitWithCode_NotExist => GetValue("واحد فرعی کالا با کد {0} وجود ندارد");
        /// <summary>
        /// These settings messages name the accounting or warehouse settings screen where the
        /// missing value must be entered.
        /// </summary>
        public string NoOpeningTafsilAccount => GetValue("حساب معین یا تفصیل افتتاحیه مشخص نشده است. لطفا در قسمت تنظیمات حسابداری نسبت به ثبت آن اقدام نمایید");
        public string MoreThanOneOpeningDocument => GetValue("بیش از یک سند افتتاحیه وجود دارد");
        public string NoOpeningCustomerAccount => GetValue("طرف حساب افتتاحیه انبار مشخص نشده است، لطفا در قسمت تنظیمات انبار نسبت به ثبت آن اقدام نمایید");
        /// <summary>
        /// In the row-by-row input checks, {0} is the row number, so a caller passing 3 gets a
        /// message about row 3.
        /// </summary>
        public string StoreNotEnteredRow => GetValue("ردیف {0} نام انبار وارد نشده است");
        public string StoreNotValidRow => GetValue("ردیف {0} نام انبار معتبر نمی باشد");
        public string UnitNotEnteredRow => GetValue("ردیف {0} واحد کالا وارد نشده است");
        public string QtyNotEnteredRow => GetValue("ردیف {0} موجودی وارد نشده است");
        public string ErrorProductFirstInventory => GetValue("خطا در ثبت موجودی اولیه کالا");
        /// <summary>
        /// Messages for warehouse surplus and shortage discrepancy documents; the two parent-code
        /// messages point the user to the warehouse settings.
        /// </summary>
        public string NoRecordForReducedStoreDocument => GetValue("رکوردی برای ثبت سند مغایرت کسر انبار وجود ندارد");
        public string NoRecordForAddedStoreDocument => GetValue("رکوردی برای ثبت سند مغایرت اضافی انبار وجود ندارد");
        public string NoStoreReducedParentCode => GetValue("سند معادل مغایرت کسر انبار مشخص نشده است، لطفا در قسمت تنظیمات انبار نسبت به ثبت آن اقدام نمایید");

        public string NoStoreAddedParentCode => GetValue("سند معادل مغایرت اضافی انبار مشخص نشده است، لطفا در قسمت تنظیمات انبار نسبت به ثبت آن اقدام نمایید");
        public string ConflictStoreDocumentExists => GetValue("به علت وجود سند مغایرت انبار امکان ویرایش وجود ندارد");
        public string IncorrectTime => GetValue("زمان را به صورت صحیح وارد نمایید");
        /// <summary>
        /// The summary-list messages cover a missing code, title, receipts, month and year, and
        /// whether an accounting document already exists.
        /// </summary>
        public string SummaryListCodeNotEntered => GetValue("کد صورتخلاصه وارد نشده");
        public string SummaryListHasAccDocument => GetValue("صورتخلاصه دارای سند حسابداری است، امکان ویرایش یا حذف وجود ندارد");
        public string SummaryListNameNotEntered => GetValue("عنوان صورتخلاصه وارد نشده است");
        public string SummaryListReceiptNotEntered => GetValue("لیست فیش های صورتخلاصه وارد نشده است");
        /// <summary>
        /// Here {0} names the payroll factor that has no ledger code.
        /// </summary>
        public string NoMoainCodeForWageSalary => GetValue("کد معین برای عامل {0} مشخص نشده است");
        public string SummaryListMonthNotEntered => GetValue("ماه صورتخلاصه درست وارد نشده است");
        public string SummaryListYearNotEntered => GetValue("سال صورتخلاصه وارد نشده است");
        public string SummaryListHasAlreadyAccDoc => GetValue("صورتخلاصه دارای سند حسابداری است");
        public string SummaryListHasNotAccDoc => GetValue("صورتخلاصه دارای سند حسابداری نیست");
        public string BankDisketNotPersonnelAccount => GetValue("اطلاعات شماره حساب کارمندان کامل نیست");
        /// <summary>
        /// {0} is the point-of-sale register number.
        /// </summary>
        public string PosSystemClosedCantEdit => GetValue("صندوق فروشگاهی شماره {0} بسته شده است. امکان ویرایش فاکتور وجود ندارد");
        public string FactorExportedFromStoreHandlingCantEdit => GetValue("سند متعلق به دوره انبارگردانی {0} است امکان ویرایش وجود ندارد");
        public string EnterCurrencyCode => GetValue("کد ارز وارد نشده است");
        /// <summary>
        /// NotValidContract and NextMonthWage both take the employee as {0}.
        /// </summary>
        public string NotValidContract => GetValue("برای کارمند {0} قرارداد معتبری در این ماه سال وجود ندارد");
        public string NextMonthWage => GetValue("برای کارمند {0} فیش حقوقی برای ماه بعد صادر شده، امکان صدور یا حذف فیش برای این ماه سال وجود ندارد");
        /// <summary>
        /// License checks: missing user key, missing lock serial and invalid user key.
        /// </summary>
        public string UserTokenNotEnter => GetValue("کلید کاربر وارد نشده است");
        public string LockSerialNotEnter => GetValue("شماره قفل وارد نشده است");
        public string UserTokenNotValid => GetValue("کلید کاربر معتبر نمی باشد");
        public string CustomerMoreThanOne => GetValue("آرتیکل های انتخاب شده باید برای یک مشتری، یک کد ارز و یک نوع فاکتور باشند");
        /// <summary>
        /// This is the only message with two placeholders: {0} is the product and {1} its serial or
        /// part number, so callers must pass both arguments.
        /// </summary>
        public string InvalidTracking => GetValue("عوامل رهگیری برای کالای {0} و سریال یا پارت {1} نامعتبر است");
        /// <summary>
        /// Tracking-rule messages for rows, each taking the row number as {0}.
        /// </summary>
        public string ExpireDateTrackingHasNoSerial => GetValue("ردیف {0} کالا با وضعیت رهگیری تاریخ انقضا نمی تواند شماره سریال یا پارت داشته باشد");
        public string SerialTrackingHasOneAmount => GetValue("ردیف {0} تعداد کالا با وضعیت رهگیری سریال فقط یک می تواند باشد");
        public string TrackingHasNoExpireDate => GetValue("ردیف {0} کالا وضعیت رهگیری انقضا ندارد نمی تمواند تاریخ انقضا داشته باشد");
        public string EnterSerialOrPart => GetValue("ردیف {0} شماره سریال یا پارت وارد نشده است");
        /// <summary>
        /// Success confirmations for creating, updating and deleting an SMS template, with no
        /// placeholders.
        /// </summary>
        public string SmsTemplateCreatedSuccessfully => GetValue("الگوی پیامک با موفقیت ایجاد شد");
        public string SmsTemplateUpdatedSuccessfully => GetValue("الگوی پیامک با موفقیت ویرایش شد");
        public string SmsTemplateDeletedSuccessfully => GetValue("الگوی پیامک با موفقیت حذف شد");

    }
}
