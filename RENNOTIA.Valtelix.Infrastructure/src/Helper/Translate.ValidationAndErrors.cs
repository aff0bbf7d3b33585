using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    public partial class Translate : ITranslate
    {
        ///
        /// کد دسته چک درست وارد نشده است
        ///
        public string CheckbookCodeNotEnteredCorrectly
        {
            // Each getter calls GetValue on every access and keeps nothing in this class. A lookup
            // that can change at runtime is therefore seen on the next read.
            get
            {
                // The Persian literal is the key handed to GetValue, so the exact characters
                // matter. Any edit, even to spacing or a single letter, makes a different key. Any
                // entry stored under the old text will then no longer be matched.
                return GetValue("کد دسته چک درست وارد نشده است");
            }
        }

        ///
        /// نام حساب درست وارد نشده است
        ///
        public string AccountNameNotEnteredCorrectly
        {
            get
            {
                return GetValue("نام حساب درست وارد نشده است");
            }
        }

        ///
        /// از شماره درست وارد نشده است
        ///
        public string FromNumberNotEnteredCorrectly
        {
            get
            {
                return GetValue("از شماره درست وارد نشده است");
            }
        }

        ///
        /// تا شماره درست وارد نشده است
        ///
        public string ToNumberNotEnteredCorrectly
        {
            get
            {
                return GetValue("تا شماره درست وارد نشده است");
            }
        }

        ///
        /// فرم چاپ چک درست وارد نشده است
        ///
        public string CheckPrintingFormNotEnteredCorrectly
        {
            get
            {
                return GetValue("فرم چاپ چک درست وارد نشده است");
            }
        }

        ///
        /// نام درست وارد نشده است
        ///
        public string NameNotEnteredCorrectly
        {
            get
            {
                return GetValue("نام درست وارد نشده است");
            }
        }

        ///
        /// حساب کل درست وارد نشده است
        ///
        public string TotalAccountNotEnteredCorrectly
        {
            get
            {
                return GetValue("حساب کل درست وارد نشده است");
            }
        }

        ///
        /// شناسه تکراری است
        ///
        public string IdDuplicate
        {
            get
            {
                return GetValue("شناسه تکراری است");
            }
        }

        ///
        /// کد درست وارد نشده است
        ///
        public string CodeNotEnteredCorrectly
        {
            get
            {
                return GetValue("کد درست وارد نشده است");
            }
        }

        ///
        /// لطفا نام صندوق را وارد نمایید
        ///
        public string PleaseEntereCashDeskName
        {
            get
            {
                return GetValue("لطفا نام صندوق را وارد نمایید");
            }
        }

        ///
        /// لطفا کد صندوق را وارد نمایید
        ///
        public string PleaseEntereCashDeskCode
        {
            get
            {
                return GetValue("لطفا کد صندوق را وارد نمایید");
            }
        }

        ///
        /// کد صندوق درست وارد نشده
        ///
        public string CashDeskCodeNotEnteredCorrectly
        {
            get
            {
                return GetValue("کد صندوق درست وارد نشده");
            }
        }

        ///
        /// برای این صندوق سند دریافت پرداخت صادر شده، امکان حذف وجود ندارد
        ///
        public string ForCashDesk_IssuedReceivePaymentDocument_DeleteImpossible
        {
            get
            {
                // Deletion is blocked once receipt or payment documents exist for the desk.
                return GetValue("برای این صندوق سند دریافت پرداخت صادر شده، امکان حذف وجود ندارد");
            }
        }

        ///
        /// کد سند درست وارد نشده
        ///
        public string DdocumetCodeNotEnteredCorrectly
        {
            get
            {
                return GetValue("کد سند درست وارد نشده");
            }
        }

        ///
        /// صندوق یا بانک انتقال دهنده وارد نشده است
        ///
        public string CashDeskOrTransmitterBankNotEntered
        {
            get
            {
                return GetValue("صندوق یا بانک انتقال دهنده وارد نشده است");
            }
        }

        ///
        /// صندوق یا بانک انتقال گیرنده وارد نشده است
        ///
        public string CashDeskOrTransceiverBankNotEntered
        {
            get
            {
                return GetValue("صندوق یا بانک انتقال گیرنده وارد نشده است");
            }
        }

        ///
        /// صندوق و بانک نمی تواند همزمان انتقال دهنده باشد
        ///
        public string CashDeskOrBankCantTransmitterSameTime
        {
            get
            {
                // For transfers where both a cash desk and a bank are given on the sending side.
                // The receiving side has its own key below.
                return GetValue("صندوق و بانک نمی تواند همزمان انتقال دهنده باشد");
            }
        }

        ///
        /// صندوق و بانک نمی تواند همزمان انتقال گیرنده باشد
        ///
        public string CashDeskOrBankCantTransceiverSameTime
        {
            get
            {
                // The receiving-side counterpart of CashDeskOrBankCantTransmitterSameTime.
                return GetValue("صندوق و بانک نمی تواند همزمان انتقال گیرنده باشد");
            }
        }

        ///
        /// حساب مبدا و مقصد نمی تواند یکسان باشد
        ///
        public string SourceAndDestinationAccountsCantBeTheSame
        {
            get
            {
                // Source and destination accounts of a transfer must differ.
                return GetValue("حساب مبدا و مقصد نمی تواند یکسان باشد");
            }
        }

        ///
        /// صندوق انتقال دهنده وجود ندارد
        ///
        public string CashDeskTransmitterNotExist
        {
            get
            {
                return GetValue("صندوق انتقال دهنده وجود ندارد");
            }
        }

        ///
        /// بانک انتقال دهنده وجود ندارد
        ///
        public string BankTransmitterNotExist
        {
            get
            {
                return GetValue("بانک انتقال دهنده وجود ندارد");
            }
        }

        ///
        /// صندوق انتقال گیرنده وجود ندارد
        ///
        public string CashDeskTransceiverNotExist
        {
            get
            {
                return GetValue("صندوق انتقال گیرنده وجود ندارد");
            }
        }

        ///
        /// بانک انتقال گیرنده وجود ندارد
        ///
        public string BankTransceiverNotExist
        {
            get
            {
                return GetValue("بانک انتقال گیرنده وجود ندارد");
            }
        }

        ///
        /// صندوق وجود ندارد
        ///
        public string CashDeskNotExist
        {
            get
            {
                return GetValue("صندوق وجود ندارد");
            }
        }

        ///
        /// صندوق خزانه درست وارد نشده
        ///
        public string CashDeskNotEnteredCorrectly
        {
            get
            {
                return GetValue("صندوق خزانه درست وارد نشده");
            }
        }

        ///
        /// طرف حساب درست وارد نشده
        ///
        public string TarafHesabNotEnteredCorrectly
        {
            get
            {
                return GetValue("طرف حساب درست وارد نشده");
            }
        }

        ///
        /// بانک درست وارد نشده
        ///
        public string BankNotEnteredCorrectly
        {
            get
            {
                return GetValue("بانک درست وارد نشده");
            }
        }

        ///
        /// بانک یا کارت خوان مورد نظر وجود ندارد
        ///
        public string BankOrCardReaderNotExist
        {
            get
            {
                return GetValue("بانک یا کارت خوان مورد نظر وجود ندارد");
            }
        }

        ///
        /// حساب بانکی مورد نظر در اسناد دریافت پرداخت استفاده شده است، امکان حذف وجود ندارد
        ///
        public string BankAccountHasBeenUsedInPaymentReceiptDocuments_DeleteImpossible
        {
            get
            {
                // The bank account is in use in receipt or payment documents, so it cannot be
                // removed.
                return GetValue("حساب بانکی مورد نظر در اسناد دریافت پرداخت استفاده شده است، امکان حذف وجود ندارد");
            }
        }

        ///
        /// حساب بانکی مورد نظر در تعریف دسته چک استفاده شده است، امکان حذف وجود ندارد
        ///
        public string BankAccountChequeBook_DeleteImpossible
        {
            get
            {
                // Deletion is blocked while a chequebook refers to the account.
                return GetValue("حساب بانکی مورد نظر در تعریف دسته چک استفاده شده است، امکان حذف وجود ندارد");
            }
        }

        ///
        /// امکان حذف به دلیل صدور چک پرداختی وجود ندارد
        ///
        public string UnableToDeleteDueToPaymentCheck
        {
            get
            {
                // A payment cheque that has been issued prevents deletion.
                return GetValue("امکان حذف به دلیل صدور چک پرداختی وجود ندارد");
            }
        }

        ///
        /// نوع درامد/هزینه در ثبت درامد/هزینه استفاده شده است. امکان حذف وجود ندارد
        ///
        public string IncomeType_CostInRecordingIncome_Cost_Used_DeleteImpossible
        {
            get
            {
                // The type is referenced by recorded income or cost entries, which blocks
                // deletion.
                return GetValue("نوع درامد/هزینه در ثبت درامد/هزینه استفاده شده است. امکان حذف وجود ندارد");
            }
        }

        ///
        /// تاریخ اعتبار درست وارد نشده
        ///
        public string ValidityDateNotEnteredCorrectly
        {
            get
            {
                return GetValue("تاریخ اعتبار درست وارد نشده");
            }
        }

        ///
        /// کد انبار نامعتبر است
        ///
        public string WarehouseCodeInvalid
        {
            get
            {
                return GetValue("کد انبار نامعتبر است");
            }
        }

        ///
        /// این انبار دارای موجودی نمی باشد
        ///
        public string StoreHasNoInventory
        {
            get
            {
                return GetValue("این انبار دارای موجودی نمی باشد");
            }
        }

        ///
        /// انبار طرف مقابل انتخاب نشده است
        ///
        public string OpponentStoreNotBeenSelected
        {
            get
            {
                return GetValue("انبار طرف مقابل انتخاب نشده است");
            }
        }

        ///
        /// انبار انتخاب نشده است
        ///
        public string StoreNotSelected
        {
            get
            {
                return GetValue("انبار انتخاب نشده است");
            }
        }

        ///
        /// انبار وجود ندارد
        ///
        public string WarehouseNotExist
        {
            get
            {
                return GetValue("انبار وجود ندارد");
            }
        }

        ///
        /// کد انبار انتخاب شده نامعتبر است
        ///
        public string SelectedStoreCodeInvalid
        {
            get
            {
                return GetValue("کد انبار انتخاب شده نامعتبر است");
            }
        }

        ///
        /// سیستم باید دارای یک انبار فروشگاهی باشد. امکان حذف وجود ندارد
        ///
        public string SystemMustHaveOneStore_DeleteImpossible
        {
            get
            {
                // Shown when deleting would leave no retail store. See
                // SystemMustHaveOnlyOneStoreWarehouse for the opposite case.
                return GetValue("سیستم باید دارای یک انبار فروشگاهی باشد. امکان حذف وجود ندارد");
            }
        }

        ///
        /// ردیفی برای ثبت وجود ندارد
        ///
        public string ThereIsNoRowToRegister
        {
            get
            {
                return GetValue("ردیفی برای ثبت وجود ندارد");
            }
        }

        ///
        /// زمان سند درست وارد نشده است
        ///
        public string DocumentTimeNotEnteredCorrectly
        {
            get
            {
                return GetValue("زمان سند درست وارد نشده است");
            }
        }

        ///
        /// نوع تسویه مشخص نشده است
        ///
        public string SettlementTypeNotSpecified
        {
            get
            {
                return GetValue("نوع تسویه مشخص نشده است");
            }
        }

        ///
        /// کد نوع پرداخت نامعتبر است
        ///
        public string PeymentTypeCodeInvalid
        {
            get
            {
                return GetValue("کد نوع پرداخت نامعتبر است");
            }
        }

        ///
        /// بانک درست انتخاب نشده است
        ///
        public string BankNotSelectedCorrectly
        {
            get
            {
                return GetValue("بانک درست انتخاب نشده است");
            }
        }

        ///
        /// مبلغ درست وارد نشده است
        ///
        public string PriceNotEnteredCorrectly
        {
            get
            {
                return GetValue("مبلغ درست وارد نشده است");
            }
        }

        ///
        /// تاریخ چک درست وارد نشده است
        ///
        public string CheckDateNotEnteredCorrectly
        {
            get
            {
                return GetValue("تاریخ چک درست وارد نشده است");
            }
        }

        ///
        /// شماره چک درست وارد نشده است
        ///
        public string CheckNumberNotEnteredCorrectly
        {
            get
            {
                return GetValue("شماره چک درست وارد نشده است");
            }
        }

        ///
        /// امکان صدور سند فقط برای سال مالی جاری وجود دارد
        ///
        public string IssueDocumentPossibleOnlyForCurrentFiscalYear
        {
            get
            {
                // Documents may only be issued in the current fiscal year. Callers raise this when
                // the date falls outside it.
                return GetValue("امکان صدور سند فقط برای سال مالی جاری وجود دارد");
            }
        }

        ///
        /// مبلغ مانده بیشتر از سقف مبلغ روند فاکتور است
        ///
        public string RemainingAmountIsMoreThanInvoiceAmountLimit
        {
            get
            {
                // The remaining amount exceeds the invoice-flow ceiling.
                return GetValue("مبلغ مانده بیشتر از سقف مبلغ روند فاکتور است");
            }
        }

        ///
        /// شماره سند خرید فروش انبار درست وارد نشده است
        ///
        public string DocumentNumberBuyAndSellWarehouseNotEnteredCorrectly
        {
            get
            {
                return GetValue("شماره سند خرید فروش انبار درست وارد نشده است");
            }
        }

        ///
        /// سند خرید فروش و انبار در سیستم ثبت نشده است
        ///
        public string DocumentBuyAndSellWarehouseNotRegisteredInSystem
        {
            get
            {
                return GetValue("سند خرید فروش و انبار در سیستم ثبت نشده است");
            }
        }

        ///
        /// سریال سند در حال ویرایش وارد نشده است
        ///
        public string DocumentSerialNotEnteredCorrectly
        {
            get
            {
                // The key text speaks of the serial not being entered. It is distinct from the
                // fiscal year and type messages for the document being edited.
                return GetValue("سریال سند در حال ویرایش وارد نشده است");
            }
        }

        ///
        /// شماره سند تکراری می باشد
        ///
        public string DuplicateFactorNo
        {
            get
            {
                // The key speaks of a document number, and callers reach it through
                // DuplicateFactorNo.
                return GetValue("شماره سند تکراری می باشد");
            }
        }

        ///
        /// سال مالی سند در حال ویرایش درست وارد نشده است
        ///
        public string DocumentFiscalYearNotEnteredCorrectly
        {
            get
            {
                // This refers to the fiscal year of the document being edited, not the current
                // fiscal year used by IssueDocumentPossibleOnlyForCurrentFiscalYear.
                return GetValue("سال مالی سند در حال ویرایش درست وارد نشده است");
            }
        }

        ///
        /// نوع سند درست وارد نشده است
        ///
        public string DocumentTypeNotEnteredCorrectly
        {
            get
            {
                return GetValue("نوع سند درست وارد نشده است");
            }
        }

        ///
        /// فاکتور وجود ندارد
        ///
        public string FactorNotExist
        {
            get
            {
                return GetValue("فاکتور وجود ندارد");
            }
        }

        ///
        /// فاکتور مورد نظر وجود ندارد
        ///
        public string IntendedFactorNotExist
        {
            get
            {
                return GetValue("فاکتور مورد نظر وجود ندارد");
            }
        }

        ///
        /// تعداد کاراکترهای وارد شده برای شرح فاکتور بیش از حد مجاز است
        ///
        public string CharactersCountEnteredToDescribeInvoiceIsTooMuchOfAllowed
        {
            get
            {
                // The length limit lives with the caller, not in this text.
                return GetValue("تعداد کاراکترهای وارد شده برای شرح فاکتور بیش از حد مجاز است");
            }
        }

        ///
        /// گروه کالا وجود ندارد
        ///
        public string ProductGroupNotExist
        {
            get
            {
                return GetValue("گروه کالا وجود ندارد");
            }
        }

        ///
        /// کد کالا وارد نشده است
        ///
        public string ProductCodeNotEntered
        {
            get
            {
                return GetValue("کد کالا وارد نشده است");
            }
        }

        ///
        /// کالای مورد نظر یافت نشد
        ///
        public string ProductNotExist
        {
            get
            {
                return GetValue("کالای مورد نظر یافت نشد");
            }
        }

        ///
        /// کالایی وارد نشده است
        ///
        public string NoProductImported
        {
            get
            {
                return GetValue("کالایی وارد نشده است");
            }
        }

        ///
        /// کد صندق فروشگاهی وارد نشده است
        ///
        public string CashDeskCodeNotEntered
        {
            get
            {
                // The key keeps its spelling exactly as written. The word for cash desk here
                // differs from other keys, so matching entries must use the same letters.
                return GetValue("کد صندق فروشگاهی وارد نشده است");
            }
        }

        ///
        /// بعد از صندوق انتخاب شده صندوق دیگری ثبت شده است
        ///
        public string AfterSelectedCashDeskAnotherCashDeskRegistered
        {
            get
            {
                // Shown when a later cash desk exists after the selected one.
                return GetValue("بعد از صندوق انتخاب شده صندوق دیگری ثبت شده است");
            }
        }

        ///
        /// کد انتخاب شده صندوق در سیستم معتبر نیست
        ///
        public string SelectedCashDeskCodeInvalidInSystem
        {
            get
            {
                return GetValue("کد انتخاب شده صندوق در سیستم معتبر نیست");
            }
        }

        ///
        /// برای کاربر جاری صندوق باز در سیستم ثبت شده است
        ///
        public string ForCurrentUserOpeningCashDeskRegisteredInSystem
        {
            get
            {
                // Shown when the current user already has an open cash desk, while NoOpenPOS
                // covers the reverse case.
                return GetValue("برای کاربر جاری صندوق باز در سیستم ثبت شده است");
            }
        }

        ///
        /// تاریخ باز کردن صندوق در محدوده سال مالی نمی باشد
        ///
        public string OpeningCashDeskDateNotInFiscalYear
        {
            get
            {
                // For an opening date outside the fiscal year. It is separate from the document
                // issue rule.
                return GetValue("تاریخ باز کردن صندوق در محدوده سال مالی نمی باشد");
            }
        }

        ///
        /// کد صندوق فروشگاهی درست انخاب نشده است
        ///
        public string CashDeskCodeNotSelectedCorrectly
        {
            get
            {
                // The key spells the verb as written, and the lookup depends on that exact form.
                return GetValue("کد صندوق فروشگاهی درست انخاب نشده است");
            }
        }

        ///
        /// صندوق خزانه برای تسویه درست انخاب نشده است
        ///
        public string TreasuryCashDeskNotSelectedCorrectlyForSettlement
        {
            get
            {
                // The verb in this key has the same spelling as the previous one, and the stored
                // entry must use it.
                return GetValue("صندوق خزانه برای تسویه درست انخاب نشده است");
            }
        }

        ///
        /// کد صندق فروشگاهی نامعتبر است
        ///
        public string CashDeskCodeInvalid
        {
            get
            {
                // Same spelling as the cash desk code key above. Both must match their stored
                // entries character for character.
                return GetValue("کد صندق فروشگاهی نامعتبر است");
            }
        }

        ///
        /// این صندوق قبلا بسته شده است
        ///
        public string CashDeskAlreadyClosed
        {
            get
            {
                return GetValue("این صندوق قبلا بسته شده است");
            }
        }

        ///
        /// کاربر صندوق فروشگاهی فاقد طرف حساب است از قسمت  تعریف کاربر سیستم طرف حساب کاربر را انتخاب کنید
        ///
        public string UserCashDeskNotHaveAccountSideInUserDefinitionSelectAccountSide
        {
            get
            {
                // The key holds a double space inside the sentence. It must be kept exactly for
                // the lookup to match.
                return GetValue("کاربر صندوق فروشگاهی فاقد طرف حساب است از قسمت  تعریف کاربر سیستم طرف حساب کاربر را انتخاب کنید");
            }
        }

        ///
        /// تاریخ بستن صندوق نمیتواند کوچکتر از تاریخ باز کردن صندوق باشد. تاریخ باز کردن
        ///
        public string ClosingCashDeskDateNotBeSmallerThanOpeningCashDeskDate
        {
            get
            {
                // The key ends mid-sentence after the opening-date phrase. Callers appear to
                // append the opening date to the returned text, so it must not be given a trailing
                // period or placeholder without changing them too.
                return GetValue("تاریخ بستن صندوق نمیتواند کوچکتر از تاریخ باز کردن صندوق باشد. تاریخ باز کردن");
            }
        }

        ///
        /// امکان حذف این نوع سند وجود ندارد
        ///
        public string DocumentType_EditImpossible
        {
            get
            {
                // The key text here is what callers of DocumentType_EditImpossible actually
                // display. The property name plays no part in the lookup.
                return GetValue("امکان حذف این نوع سند وجود ندارد");
            }
        }

        ///
        /// لیست قیمت مرجع معتبر نمی باشد
        ///
        public string ReferencePriceListInvalid
        {
            get
            {
                return GetValue("لیست قیمت مرجع معتبر نمی باشد");
            }
        }

        ///
        /// لیست قیمت مقصد معتبر نمی باشد
        ///
        public string DestinationPriceListInvalid
        {
            get
            {
                return GetValue("لیست قیمت مقصد معتبر نمی باشد");
            }
        }

        ///
        /// لیست قیمت را وارد کنید
        ///
        public string EnterPriceList
        {
            get
            {
                return GetValue("لیست قیمت را وارد کنید");
            }
        }

        ///
        /// نحوه محاسبه درست وارد نشده است
        ///
        public string CalculationMethodNotEnteredCorrectly
        {
            get
            {
                return GetValue("نحوه محاسبه درست وارد نشده است");
            }
        }

        ///
        /// مقدار درصد یا ریال درست وارد نشده است
        ///
        public string PercentOrRialNotEnteredCorrectly
        {
            get
            {
                return GetValue("مقدار درصد یا ریال درست وارد نشده است");
            }
        }

        ///
        /// نام را وارد  نمایید
        ///
        public string EnterTheName
        {
            get
            {
                // This literal contains two spaces before the final word. The lookup key includes
                // both, so a stored entry written with one space is a different key.
                return GetValue("نام را وارد  نمایید");
            }
        }

        ///
        /// تاریخ شروع را وارد  نمایید
        ///
        public string EnterStartDate
        {
            get
            {
                // The double space here is part of the key as well. Normalising the whitespace
                // changes which entry GetValue finds.
                return GetValue("تاریخ شروع را وارد  نمایید");
            }
        }

        ///
        /// تاریخ پایان را وارد نمایید
        ///
        public string EnterEndDate
        {
            get
            {
                return GetValue("تاریخ پایان را وارد نمایید");
            }
        }

        ///
        /// لیست کالاهای مشمول تخفیف وارد نشده است
        ///
        public string DiscountListNotEntered
        {
            get
            {
                return GetValue("لیست کالاهای مشمول تخفیف وارد نشده است");
            }
        }

        ///
        /// تا تاریخ را وارد نمایید
        ///
        public string EnterToDate
        {
            get
            {
                return GetValue("تا تاریخ را وارد نمایید");
            }
        }

        ///
        /// از تاریخ را وارد نمایید
        ///
        public string EnterFromDate
        {
            get
            {
                return GetValue("از تاریخ را وارد نمایید");
            }
        }

        ///
        /// سند معتبری برای تائید وجود ندارد
        ///
        public string ThereIsNoValidDocumentToConfirm
        {
            get
            {
                return GetValue("سند معتبری برای تائید وجود ندارد");
            }
        }

        ///
        /// سند معتبری برای برگشت از تائید وجود ندارد
        ///
        public string ThereIsNoValidDocumentToReturnConfirm
        {
            get
            {
                return GetValue("سند معتبری برای برگشت از تائید وجود ندارد");
            }
        }

        ///
        /// یک یا تعدادی از اسناد انتخاب شده ریالی شده اند
        ///
        public string OneOrNumeberOfSelectedDocumentAreInRials
        {
            get
            {
                // For confirmation actions where some selected documents have already been
                // converted to rials.
                return GetValue("یک یا تعدادی از اسناد انتخاب شده ریالی شده اند");
            }
        }

        ///
        /// تعدادی از اسناد بعد از این اسناد تائید شده اند
        ///
        public string ANumeberOfDocumentsHaveBeenConfirmAfterTheseDocument
        {
            get
            {
                // Raised when later documents are already confirmed, so these cannot change state.
                return GetValue("تعدادی از اسناد بعد از این اسناد تائید شده اند");
            }
        }

        ///
        /// مقدار را وارد نمایید
        ///
        public string EnterTheValue
        {
            get
            {
                return GetValue("مقدار را وارد نمایید");
            }
        }

        ///
        /// عنوان را وارد نمایید
        ///
        public string EnterTheTitle
        {
            get
            {
                return GetValue("عنوان را وارد نمایید");
            }
        }

        ///
        /// کد عنوان اشتباه است
        ///
        public string TitleCodeNotCorrect
        {
            get
            {
                return GetValue("کد عنوان اشتباه است");
            }
        }

        ///
        /// کد نوع سند تکراری می باشد
        ///
        public string DocumentTypeCodeIsDuplicate
        {
            get
            {
                return GetValue("کد نوع سند تکراری می باشد");
            }
        }

        ///
        /// کد ارزش افزوده درست وارد نشده
        ///
        public string ValueAddedCodeNotEnteredCorrectly
        {
            get
            {
                return GetValue("کد ارزش افزوده درست وارد نشده");
            }
        }

        ///
        /// کد معین را وارد نمایید و یا در قسمت تنظیمات، حسابداری، حساب های پیش فرض خدمات را وارد نمایید
        ///
        public string EnterMoainCode
        {
            get
            {
                // The message points the user to the settings screen for default service accounts
                // when no Moain code is given.
                return GetValue("کد معین را وارد نمایید و یا در قسمت تنظیمات، حسابداری، حساب های پیش فرض خدمات را وارد نمایید");
            }
        }

        ///
        /// حساب تخفیف درست تنظیم نشده است از قسمت تنظیمات اقدام به تنظیم حساب تخفیف نمایید
        ///
        public string DiscountAccountNotSetCorrectlySetupDiscountAccountFromSetting
        {
            get
            {
                // The key directs the user to configure the discount account in settings.
                return GetValue("حساب تخفیف درست تنظیم نشده است از قسمت تنظیمات اقدام به تنظیم حساب تخفیف نمایید");
            }
        }

        ///
        /// حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید
        ///
        public string SetUnspecifiedValueAddedAccountFromAccountSettingsSection
        {
            get
            {
                // The same literal is used by
                // SalesTrendMoainAccountNotSetPleaseCorrectItInSettingsSection. Editing this text
                // splits the two onto separate keys.
                return GetValue("حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید");
            }
        }

        ///
        /// حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید
        ///
        public string SalesTrendMoainAccountNotSetPleaseCorrectItInSettingsSection
        {
            get
            {
                // This property passes the same literal as
                // SetUnspecifiedValueAddedAccountFromAccountSettingsSection. Both therefore
                // resolve to one shared entry, and changing that entry changes both messages.
                return GetValue("حساب ارزش افزوده تعیین نشده از قسمت تنظیمات حساب را تنظیم کنید");
            }
        }

        ///
        /// نام کالا درست وارد نشده است
        ///
        public string ProductNameNotEnteredCorrectly
        {
            get
            {
                return GetValue("نام کالا درست وارد نشده است");
            }
        }

        ///
        /// شناسه کالا وارد نشده است
        ///
        public string ProductIdNotEntered
        {
            get
            {
                return GetValue("شناسه کالا وارد نشده است");
            }
        }

        ///
        /// تعداد کاراکترهای وارد شده برای نام کالا بیش از حد مجاز است
        ///
        public string NumberOfCharactersEnteredForProductNameIsTooMuch
        {
            get
            {
                // The maximum length is set by the caller. This text names no number, so changing
                // the limit needs no change here.
                return GetValue("تعداد کاراکترهای وارد شده برای نام کالا بیش از حد مجاز است");
            }
        }

        ///
        /// تعداد کاراکترهای وارد شده برای شناسه کالا بیش از حد مجاز است
        ///
        public string NumberOfCharactersEnteredForProductIdIsTooMuch
        {
            get
            {
                return GetValue("تعداد کاراکترهای وارد شده برای شناسه کالا بیش از حد مجاز است");
            }
        }

        ///
        /// تعداد کاراکترهای وارد شده برای توضیحات کالا بیش از حد مجاز است
        ///
        public string NumberOfCharactersEnteredForProductSummaryIsTooMuch
        {
            get
            {
                return GetValue("تعداد کاراکترهای وارد شده برای توضیحات کالا بیش از حد مجاز است");
            }
        }

        ///
        /// در فیلد شناسه از کاراکتر فاصله نمیتوان استفاده کرد
        ///
        public string InFieldIdCanNotUseDistanceCharacter
        {
            get
            {
                // This message rejects the space character in an identifier field. It is separate
                // from the dash and comma messages, which follow.
                return GetValue("در فیلد شناسه از کاراکتر فاصله نمیتوان استفاده کرد");
            }
        }

        ///
        /// در فیلد شناسه از کاراکتر ' - ' نمیتوان استفاده کرد
        ///
        public string InFieldIdCanNotUseDashCharacter
        {
            get
            {
                // The quotes and the spaces around the dash are part of the key. The dash shown is
                // the character being rejected.
                return GetValue("در فیلد شناسه از کاراکتر ' - ' نمیتوان استفاده کرد");
            }
        }

        ///
        /// در فیلد شناسه از کاراکتر ' , ' نمیتوان استفاده کرد
        ///
        public string InFieldIdCanNotUseCommaCharacter
        {
            get
            {
                // The quotes and the spaced comma form part of the lookup key.
                return GetValue("در فیلد شناسه از کاراکتر ' , ' نمیتوان استفاده کرد");
            }
        }

        ///
        /// واحد اصلی کالا را انتخاب نمایید
        ///
        public string SelectMainUnitOfProduct
        {
            get
            {
                return GetValue("واحد اصلی کالا را انتخاب نمایید");
            }
        }

        ///
        /// گروه کالا را انتخاب نمایید
        ///
        public string SelectGroupOfProduct
        {
            get
            {
                return GetValue("گروه کالا را انتخاب نمایید");
            }
        }

        ///
        /// نوع ارزش افزوده را انتخاب نمایید
        ///
        public string SelectValueAddedType
        {
            get
            {
                return GetValue("نوع ارزش افزوده را انتخاب نمایید");
            }
        }

        ///
        /// کد شناسه کالا تکراری است
        ///
        public string ProductIDCodeIsDuplicate
        {
            get
            {
                return GetValue("کد شناسه کالا تکراری است");
            }
        }

        ///
        /// بارکد تکراری است
        ///
        public string BarcodeIsDuplicate
        {
            get
            {
                return GetValue("بارکد تکراری است");
            }
        }

        ///
        /// واحد فرعی تکراری است
        ///
        public string SubunitIsDuplicate
        {
            get
            {
                return GetValue("واحد فرعی تکراری است");
            }
        }

        ///
        /// واحد کالا معتبر نمی باشد
        ///
        public string ProductUnitIsNotValid
        {
            get
            {
                return GetValue("واحد کالا معتبر نمی باشد");
            }
        }

        ///
        /// کالا با وضعیت رهگیری سریال نمی تواند دارای واحد فرعی باشد
        ///
        public string ProductsWithSerialTrackingStatusCanNotHaveSubunit
        {
            get
            {
                return GetValue("کالا با وضعیت رهگیری سریال نمی تواند دارای واحد فرعی باشد");
            }
        }

        ///
        /// واحد کالا با وضعیت رهگیری سریال نمی تواند رقم اعشار داشته باشد
        ///
        public string ProductsUnitWithSerialTrackingStatusCanNotHaveDecimalCount
        {
            get
            {
                // A serial-tracked unit must not allow a fractional count.
                return GetValue("واحد کالا با وضعیت رهگیری سریال نمی تواند رقم اعشار داشته باشد");
            }
        }

        ///
        /// بارکد کالا با وضعیت رهگیری سریال نمی تواند از نوع وزنی باشد
        ///
        public string ProductsBarcodeWithSerialTrackingStatusCanNotBeOfWeightType
        {
            get
            {
                // A barcode for a serial-tracked product cannot be weight-based.
                return GetValue("بارکد کالا با وضعیت رهگیری سریال نمی تواند از نوع وزنی باشد");
            }
        }

        ///
        /// واحد فرعی کالا نمی تواند با واحد اصلی یکسان باشد
        ///
        public string ProductsSubunitCanNotBeTheSameAsMainUnit
        {
            get
            {
                return GetValue("واحد فرعی کالا نمی تواند با واحد اصلی یکسان باشد");
            }
        }

        ///
        /// کالا در اسناد خرید و فروش استفاده شده است، امکان تغییر وضعیت رهگیری آن وجود ندارد
        ///
        public string ProductUsedInTheSaleBuyDocument_ChangeTrackingStatusImpossible
        {
            get
            {
                // The tracking status is locked once the product appears in purchase or sale
                // documents.
                return GetValue("کالا در اسناد خرید و فروش استفاده شده است، امکان تغییر وضعیت رهگیری آن وجود ندارد");
            }
        }

        ///
        /// واحد کالا در سند خرید و فروش استفاده شده است امکان حذف یا ویرایش آن وجود ندارد
        ///
        public string ProductUnitUsedInTheSaleBuyDocument_EditOrDeleteImpossible
        {
            get
            {
                // A unit that appears in purchase or sale documents can be neither edited nor
                // deleted.
                return GetValue("واحد کالا در سند خرید و فروش استفاده شده است امکان حذف یا ویرایش آن وجود ندارد");
            }
        }

        ///
        /// کالای {0} در لیست تخفیف استفاده شده امکان حذف وجود ندارد
        ///
        public string ProductUsedInDiscountList_EditOrDeleteImpossible
        {
            get
            {
                // The text carries a {0} placeholder that GetValue does not fill. The caller must
                // format the returned string with the product as the single argument. Any stored
                // translation of this key has to keep {0}, or string.Format drops the value.
                return GetValue("کالای {0} در لیست تخفیف استفاده شده امکان حذف وجود ندارد");
            }
        }

        ///
        /// نام انبار را درست وارد کنید
        ///
        public string EnterStoreNameCorrectly
        {
            get
            {
                return GetValue("نام انبار را درست وارد کنید");
            }
        }

        ///
        /// تعداد کاراکترهای وارد شده برای نام انبار بیش از حد مجاز است
        ///
        public string StoreNameLengthNotValid
        {
            get
            {
                // Same pattern as the product length messages, with no limit stated in the key.
                return GetValue("تعداد کاراکترهای وارد شده برای نام انبار بیش از حد مجاز است");
            }
        }

        ///
        /// تعداد کاراکترهای وارد شده برای توضیحات انبار بیش از حد مجاز است
        ///
        public string StoreSummaryLengthNotValid
        {
            get
            {
                return GetValue("تعداد کاراکترهای وارد شده برای توضیحات انبار بیش از حد مجاز است");
            }
        }

        ///
        /// لطفا نوع انبار را وارد کنید
        ///
        public string PleaseEnterStoreType
        {
            get
            {
                return GetValue("لطفا نوع انبار را وارد کنید");
            }
        }

        ///
        /// سیستم باید دارای فقط یک انبار فروشگاهی باشد
        ///
        public string SystemMustHaveOnlyOneStoreWarehouse
        {
            get
            {
                // Differs from SystemMustHaveOneStore_DeleteImpossible. This one is for having
                // more than one retail store, the other for deleting the last one.
                return GetValue("سیستم باید دارای فقط یک انبار فروشگاهی باشد");
            }
        }

        ///
        /// کالا انتخاب نشده است
        ///
        public string ProductNotSelected
        {
            get
            {
                return GetValue("کالا انتخاب نشده است");
            }
        }

        ///
        /// نام واحد درست وارد نشده است
        ///
        public string UnitNameNotEnteredCorrectly
        {
            get
            {
                return GetValue("نام واحد درست وارد نشده است");
            }
        }

        ///
        /// نام واحد تکراری است
        ///
        public string UnitNameIsDuplicate
        {
            get
            {
                return GetValue("نام واحد تکراری است");
            }
        }

        ///
        /// نام گروه کالا درست وارد نشده است
        ///
        public string ProductGroupNameNotEnteredCorrectly
        {
            get
            {
                return GetValue("نام گروه کالا درست وارد نشده است");
            }
        }

        ///
        /// نام گروه کالا تکراری است قبلا در سیستم ثبت شده است
        ///
        public string ProductGroupNameIsDuplicateAlreadyRegisteredInSystem
        {
            get
            {
                return GetValue("نام گروه کالا تکراری است قبلا در سیستم ثبت شده است");
            }
        }

        ///
        /// کد گروه کالا معتبر نمی باشد
        ///
        public string ProductGroupCodeNotValid
        {
            get
            {
                return GetValue("کد گروه کالا معتبر نمی باشد");
            }
        }

        ///
        /// کد گروه کالا تکراری است
        ///
        public string ProductGroupCodeIsDuplicate
        {
            get
            {
                return GetValue("کد گروه کالا تکراری است");
            }
        }

        ///
        /// امکان ایجاد زیر گروه کالا وجود ندارد. سرگروه دارای کالا می باشد
        ///
        public string ProductGroupHasProduct
        {
            get
            {
                // Used when the parent group already holds products, so no subgroup can be created
                // under it.
                return GetValue("امکان ایجاد زیر گروه کالا وجود ندارد. سرگروه دارای کالا می باشد");
            }
        }

        ///
        /// امکان ویرایش شناسه گروه کالا وجود ندارد. گروه دارای کالایی شامل شناسه گروه می باشد
        ///
        public string ProductGroupHasProduct2
        {
            get
            {
                // Covers editing a group identifier while products carry that identifier.
                return GetValue("امکان ویرایش شناسه گروه کالا وجود ندارد. گروه دارای کالایی شامل شناسه گروه می باشد");
            }
        }

        ///
        /// ایجاد زیرگروه کالا فقط تا سه سطح امکان پذیر است
        ///
        public string ProductGroupMoreLevel
        {
            get
            {
                // The message states a three-level limit, but the limit itself is enforced by the
                // caller. Changing that limit means updating this key text and its translations to
                // match.
                return GetValue("ایجاد زیرگروه کالا فقط تا سه سطح امکان پذیر است");
            }
        }

        ///
        /// سرگروه وجود ندارد یا شناسه سرگروه معتبر نیست
        ///
        public string ProductGroupNotFound
        {
            get
            {
                return GetValue("سرگروه وجود ندارد یا شناسه سرگروه معتبر نیست");
            }
        }

        ///
        /// شناسه گروه تکراریست
        ///
        public string ProductGroupIdDuplicate
        {
            get
            {
                return GetValue("شناسه گروه تکراریست");
            }
        }

        ///
        /// نام مرکز خرید و فروش درست وارد نشده است
        ///
        public string ShoppingCenterCodeNotEnteredCorrectly
        {
            get
            {
                return GetValue("نام مرکز خرید و فروش درست وارد نشده است");
            }
        }

        ///
        /// نام نوع سند وارد نشده
        ///
        public string DocumentTypeNameNotEntered
        {
            get
            {
                return GetValue("نام نوع سند وارد نشده");
            }
        }

        ///
        /// تعداد حروف وارد شده برای نام نوع سند بیش از حد مجاز است
        ///
        public string NumberOfLettersEnteredForDocumentTypeNameExceeded
        {
            get
            {
                return GetValue("تعداد حروف وارد شده برای نام نوع سند بیش از حد مجاز است");
            }
        }

        ///
        /// کد نوع سند معادل درست انتخاب نشده است
        ///
        public string EquivalentDocumentTypeCodeNotSelectedCorrectly
        {
            get
            {
                return GetValue("کد نوع سند معادل درست انتخاب نشده است");
            }
        }

        ///
        /// عنوان ارزش افزوده درست وارد نشده است
        ///
        public string ValueAddedNotEnteredCorrectly
        {
            get
            {
                return GetValue("عنوان ارزش افزوده درست وارد نشده است");
            }
        }

        ///
        /// ردیف معتبری برای ثبت وجود ندارد
        ///
        public string ThereIsNoValidRowToRegister
        {
            get
            {
                return GetValue("ردیف معتبری برای ثبت وجود ندارد");
            }
        }

        ///
        /// هیچ آرتیکلی انتخاب نشده
        ///
        public string NoArticleSelected
        {
            get
            {
                // The word for article keeps the spelling used in the key.
                return GetValue("هیچ آرتیکلی انتخاب نشده");
            }
        }

        ///
        /// تعداد حروف وارد شده برای توضیحات نوع سند بیش از حد مجاز است
        ///
        public string NumberOfLettersEnteredForDocumentTypeSummeryExceeded
        {
            get
            {
                return GetValue("تعداد حروف وارد شده برای توضیحات نوع سند بیش از حد مجاز است");
            }
        }

        ///
        /// شماره عطف تکراری است
        ///
        public string CodeAtfIsDuplicate
        {
            get
            {
                // The Atf number must be unique. This key reports a clash.
                return GetValue("شماره عطف تکراری است");
            }
        }

        ///
        /// واحد اصلی کالا وجود ندارد
        ///
        public string ProductUnitNotExist
        {
            get
            {
                return GetValue("واحد اصلی کالا وجود ندارد");
            }
        }

        ///
        /// در تعریف بارکد نمی توان از کاراکتر + استفاده کرد
        ///
        public string BarcodeNotValidPlusCharacter
        {
            get
            {
                // The plus sign is literal text in the key and the rejected barcode character. No
                // format placeholder is involved.
                return GetValue("در تعریف بارکد نمی توان از کاراکتر + استفاده کرد");
            }
        }

        ///
        /// مقدار طول یا عرض لیبل درست وارد نشده
        ///
        public string InvalidHeightWidthTemplateBarcode
        {
            get
            {
                return GetValue("مقدار طول یا عرض لیبل درست وارد نشده");
            }
        }

        ///
        /// مقدار عرض کاغذ درست وارد نشده
        ///
        public string InvalidPaperWidthTemplateBarcode
        {
            get
            {
                return GetValue("مقدار عرض کاغذ درست وارد نشده");
            }
        }

        ///
        /// کد الگوی بارکد درست وارد نشده
        ///
        public string InvalidCodeTemplateBarcode
        {
            get
            {
                return GetValue("کد الگوی بارکد درست وارد نشده");
            }
        }

        ///
        /// ردیف {0} مقدار تخفیف وارد نشده است
        ///
        public string PercentAmountNotEntered
        {
            get
            {
                // {0} stands for the row, filled by the caller after lookup. With a row of 3 the
                // message reads as row 3 missing a discount amount. The translated text must still
                // contain exactly one {0} slot.
                return GetValue("ردیف {0} مقدار تخفیف وارد نشده است");
            }
        }

        ///
        /// ردیف {0} نوع تخفیف وارد نشده است
        ///
        public string DiscountTypeNotEntered
        {
            get
            {
                // Same row placeholder as the discount amount message. Format with the row value
                // after GetValue returns, not before, or the formatted string becomes the lookup
                // key.
                return GetValue("ردیف {0} نوع تخفیف وارد نشده است");
            }
        }

        ///
        /// ردیف {0} شناسه کالا نامعتبر است
        ///
        public string ProductIdInvalid
        {
            get
            {
                // The row placeholder {0} must survive translation. Formatting before lookup would
                // pass a key that includes the row number.
                return GetValue("ردیف {0} شناسه کالا نامعتبر است");
            }
        }

        ///
        /// ردیف {0} نوع تخفیف نامعتبر است
        ///
        public string DiscountTypeInvalid
        {
            get
            {
                // The row number is filled into {0} by the caller after the lookup.
                return GetValue("ردیف {0} نوع تخفیف نامعتبر است");
            }
        }

        ///
        /// ردیف {0} مقدار تخفیف نامعتبر است
        ///
        public string PercentAmountInvalid
        {
            get
            {
                // {0} is the row. A translation without {0} still formats without error but loses
                // the row number.
                return GetValue("ردیف {0} مقدار تخفیف نامعتبر است");
            }
        }

        ///
        /// ردیف {0} تعداد ارقام اعشار مقدار تخفیف نامعتبر است
        ///
        public string PercentAmountInvalidDecimal
        {
            get
            {
                // {0} is the row. This message is distinct from the plain invalid-amount one, so
                // callers pick it for a wrong count of decimal digits.
                return GetValue("ردیف {0} تعداد ارقام اعشار مقدار تخفیف نامعتبر است");
            }
        }

        ///
        /// صندوق باز برای کاربر جاری وجود ندارد
        ///
        public string NoOpenPOS
        {
            get
            {
                // The reverse of ForCurrentUserOpeningCashDeskRegisteredInSystem, for when the
                // user has no open desk.
                return GetValue("صندوق باز برای کاربر جاری وجود ندارد");
            }
        }

        ///
        /// نام دوره انبارگردانی وارد نشده است
        ///
        public string EmptyStoreHandlingName
        {
            get
            {
                return GetValue("نام دوره انبارگردانی وارد نشده است");
            }
        }

        ///
        /// نام مسئول وارد نشده است
        ///
        public string EmptyStoreHandlingUserCode
        {
            get
            {
                return GetValue("نام مسئول وارد نشده است");
            }
        }

        ///
        /// تاریخ شروع دوره وارد نشده است
        ///
        public string EmptyStoreHandlingStartDate
        {
            get
            {
                return GetValue("تاریخ شروع دوره وارد نشده است");
            }
        }

        ///
        /// لیست کالاهای دوره انبارگردانی وارد نشده است
        ///
        public string EmptyStoreHandlingProductList
        {
            get
            {
                return GetValue("لیست کالاهای دوره انبارگردانی وارد نشده است");
            }
        }

        ///
        /// کد دوره انبارگردانی وارد نشده است
        ///
        public string EmptyStoreHandlingCode
        {
            get
            {
                return GetValue("کد دوره انبارگردانی وارد نشده است");
            }
        }

        ///
        /// دوره مورد نظر دارای شمارش تگ ثبت شده می باشد. امکان ویرایش یا حذف وجود ندارد
        ///
        public string CantDeleteStoreHandling
        {
            get
            {
                // The period can be neither edited nor deleted once tag counts are recorded.
                return GetValue("دوره مورد نظر دارای شمارش تگ ثبت شده می باشد. امکان ویرایش یا حذف وجود ندارد");
            }
        }

        ///
        /// خطا در اجرای عملیات
        ///
        public string ErrorPerformingOperation
        {
            get
            {
                // This key and ErrorOperation below are distinct literals, so each needs its own
                // entry.
                return GetValue("خطا در اجرای عملیات");
            }
        }

        ///
        /// خطا در ثبت اطلاعات
        ///
        public string ErrorRecordingInformation
        {
            get
            {
                return GetValue("خطا در ثبت اطلاعات");
            }
        }

        ///
        /// خطا در ثبت اطلاعات لطفا مجددا تلاش نمایید
        ///
        public string ErrorRecordingInformationPleaseTryAgain
        {
            get
            {
                // Differs from ErrorRecordingInformation only by the retry request. The two are
                // separate keys.
                return GetValue("خطا در ثبت اطلاعات لطفا مجددا تلاش نمایید");
            }
        }

        ///
        /// خطا در ثبت اطلاعات ورود کاربر
        ///
        public string ErrorRecordingUserLoginInfo
        {
            get
            {
                return GetValue("خطا در ثبت اطلاعات ورود کاربر");
            }
        }

        ///
        /// خطا
        ///
        public string Error
        {
            get
            {
                // The bare word is itself a key. Other error keys are whole sentences and do not
                // fall back to it.
                return GetValue("خطا");
            }
        }

        ///
        /// خطا در ثبت پشتیبان گیری خودکار
        ///
        public string ErrorRegisterAutoBackup
        {
            get
            {
                return GetValue("خطا در ثبت پشتیبان گیری خودکار");
            }
        }

        ///
        /// خطا در بروز رسانی سیستم
        ///
        public string ErrorUpdatingSystem
        {
            get
            {
                return GetValue("خطا در بروز رسانی سیستم");
            }
        }

        ///
        /// خطا در عملیات
        ///
        public string ErrorOperation
        {
            get
            {
                // Not the same key as ErrorPerformingOperation, despite the similar meaning.
                return GetValue("خطا در عملیات");
            }
        }

        ///
        /// خطا در تعویض کلمه عبور
        ///
        public string ErrorChangeUserPassword
        {
            get
            {
                return GetValue("خطا در تعویض کلمه عبور");
            }
        }

        ///
        /// خطا در ایجاد بولتن
        ///
        public string ErrorInsertBulletin
        {
            get
            {
                return GetValue("خطا در ایجاد بولتن");
            }
        }

        ///
        /// خطا در ویرایش بولتن
        ///
        public string ErrorUpdatingBulletin
        {
            get
            {
                return GetValue("خطا در ویرایش بولتن");
            }
        }

        ///
        /// خطا در حذف بولتن
        ///
        public string ErrorDeleteBulletin
        {
            get
            {
                return GetValue("خطا در حذف بولتن");
            }
        }

        ///
        /// خطا در ایجاد ارز
        ///
        public string ErrorInsertCurrency
        {
            get
            {
                return GetValue("خطا در ایجاد ارز");
            }
        }

        ///
        /// خطا در ویرایش ارز
        ///
        public string ErrorEditCurrency
        {
            get
            {
                return GetValue("خطا در ویرایش ارز");
            }
        }

        ///
        /// خطا در حذف ارز
        ///
        public string ErrorDeleteCurrency
        {
            get
            {
                return GetValue("خطا در حذف ارز");
            }
        }

        ///
        /// خطا در ثبت نرخ ارز
        ///
        public string ErrorInsertCurrencyRate
        {
            get
            {
                // Shares its key text with ErrorEditCurrencyRate. A translation change here shows
                // up in both.
                return GetValue("خطا در ثبت نرخ ارز");
            }
        }

        ///
        /// خطا در ثبت نرخ ارز
        ///
        public string ErrorEditCurrencyRate
        {
            get
            {
                // The literal is identical to the one in ErrorInsertCurrencyRate, so both
                // properties read the same lookup entry.
                return GetValue("خطا در ثبت نرخ ارز");
            }
        }

        ///
        /// خطا در حذف نرخ ارز
        ///
        public string ErrorDeleteCurrencyRate
        {
            get
            {
                return GetValue("خطا در حذف نرخ ارز");
            }
        }

        ///
        /// خطا در ویرایش گروه اشخاص
        ///
        public string ErrorEditPeopleGroup
        {
            get
            {
                return GetValue("خطا در ویرایش گروه اشخاص");
            }
        }

        ///
        /// خطا در حذف گروه اشخاص
        ///
        public string ErrorDeletePeopleGroup
        {
            get
            {
                return GetValue("خطا در حذف گروه اشخاص");
            }
        }

        ///
        /// خطا در ایجاد شخص
        ///
        public string ErrorInsertCustomer
        {
            get
            {
                return GetValue("خطا در ایجاد شخص");
            }
        }

        ///
        /// خطا در ویرایش شخص
        ///
        public string ErrorEditCustomer
        {
            get
            {
                return GetValue("خطا در ویرایش شخص");
            }
        }

        ///
        /// خطا در ایجاد طرف حساب
        ///
        public string ErrorInsertTarafHesab
        {
            get
            {
                return GetValue("خطا در ایجاد طرف حساب");
            }
        }

        ///
        /// خطا در حذف طرف حساب
        ///
        public string ErrorDeleteTarafHesab
        {
            get
            {
                return GetValue("خطا در حذف طرف حساب");
            }
        }

        ///
        /// خطا در ثبت نقش سازمان
        ///
        public string ErrorRegisterOrganizationRole
        {
            get
            {
                // This key and ErrorDeleteRole both mention the organization role, and each has
                // its own text.
                return GetValue("خطا در ثبت نقش سازمان");
            }
        }

        ///
        /// خطا در حذف نقش سازمان
        ///
        public string ErrorDeleteRole
        {
            get
            {
                // The text speaks of an organization role, while the property name says only role.
                return GetValue("خطا در حذف نقش سازمان");
            }
        }

        ///
        /// خطا در ایجاد کاربر
        ///
        public string ErrorInsertUser
        {
            get
            {
                return GetValue("خطا در ایجاد کاربر");
            }
        }

        ///
        /// خطا در ویرایش کاربر
        ///
        public string ErrorEditUser
        {
            get
            {
                return GetValue("خطا در ویرایش کاربر");
            }
        }

        ///
        /// خطا در حذف کاربر
        ///
        public string ErrorDeleteUser
        {
            get
            {
                return GetValue("خطا در حذف کاربر");
            }
        }

        ///
        /// خطا در تعویض تصویر کاربر
        ///
        public string ErrorChangingUserImage
        {
            get
            {
                return GetValue("خطا در تعویض تصویر کاربر");
            }
        }

        ///
        /// خطا در ثبت امضای کاربر
        ///
        public string ErrorRegisterUserSignature
        {
            get
            {
                return GetValue("خطا در ثبت امضای کاربر");
            }
        }

        ///
        /// خطا در ایجاد شعبه
        ///
        public string ErrorInsertBranch
        {
            get
            {
                return GetValue("خطا در ایجاد شعبه");
            }
        }

        ///
        /// خطا در ویرایش شعبه
        ///
        public string ErrorUpdateBranch
        {
            get
            {
                return GetValue("خطا در ویرایش شعبه");
            }
        }

        ///
        /// خطا در حذف شعبه
        ///
        public string ErrorDeleteBranch
        {
            get
            {
                return GetValue("خطا در حذف شعبه");
            }
        }

        ///
        /// خطا در ثبت شعبه فعال
        ///
        public string ErrorSetActiveBranch
        {
            get
            {
                return GetValue("خطا در ثبت شعبه فعال");
            }
        }

        ///
        /// خطا در تغییر سال مالی
        ///
        public string ErrorChangingFiscalYear
        {
            get
            {
                return GetValue("خطا در تغییر سال مالی");
            }
        }

        ///
        /// خطا در حذف سال مالی
        ///
        public string ErrorDeleteFiscalYear
        {
            get
            {
                return GetValue("خطا در حذف سال مالی");
            }
        }

        ///
        /// خطا در ایجاد سال مالی
        ///
        public string ErrorInsertFiscalYear
        {
            get
            {
                return GetValue("خطا در ایجاد سال مالی");
            }
        }

        ///
        /// خطا در ویرایش سال مالی
        ///
        public string ErrorEditFiscalYear
        {
            get
            {
                return GetValue("خطا در ویرایش سال مالی");
            }
        }

        ///
        /// خطا در ویرایش مشخصات مالک نرم افزار
        ///
        public string ErrorUpdateCompanyInfo
        {
            get
            {
                // The key text speaks of the software owner's details, while the property is named
                // ErrorUpdateCompanyInfo.
                return GetValue("خطا در ویرایش مشخصات مالک نرم افزار");
            }
        }

        ///
        /// خطا در حذف اسناد حذف شده
        ///
        public string ErrorDeleteRecycleBinDocuments
        {
            get
            {
                // Refers to clearing documents that were already deleted, kept apart from other
                // delete errors.
                return GetValue("خطا در حذف اسناد حذف شده");
            }
        }

        ///
        /// خطا در ایجاد گروه حساب
        ///
        public string ErrorInsertAccountGroup
        {
            get
            {
                return GetValue("خطا در ایجاد گروه حساب");
            }
        }

        ///
        /// خطا در ویرایش گروه حساب
        ///
        public string ErrorEditAccountGroup
        {
            get
            {
                return GetValue("خطا در ویرایش گروه حساب");
            }
        }

        ///
        /// خطا در حذف گروه حساب
        ///
        public string ErrorDeleteAccountGroup
        {
            get
            {
                return GetValue("خطا در حذف گروه حساب");
            }
        }

        ///
        /// خطا در ایجاد حساب کل
        ///
        public string ErrorInsertTotalAccount
        {
            get
            {
                return GetValue("خطا در ایجاد حساب کل");
            }
        }

        ///
        /// خطا در ویرایش حساب کل
        ///
        public string ErrorEditTotalAccount
        {
            get
            {
                return GetValue("خطا در ویرایش حساب کل");
            }
        }

        ///
        /// خطا در حذف حساب کل
        ///
        public string ErrorDeleteTotalAccount
        {
            get
            {
                return GetValue("خطا در حذف حساب کل");
            }
        }

        ///
        /// خطا در ایجاد حساب معین
        ///
        public string ErrorInsertMoainAccount
        {
            get
            {
                return GetValue("خطا در ایجاد حساب معین");
            }
        }

        ///
        /// خطا در ویرایش حساب معین
        ///
        public string ErrorEditMoainAccount
        {
            get
            {
                return GetValue("خطا در ویرایش حساب معین");
            }
        }

        ///
        /// خطا در حذف حساب معین
        ///
        public string ErrorDeleteMoainAccount
        {
            get
            {
                return GetValue("خطا در حذف حساب معین");
            }
        }

        ///
        /// خطا در ثبت تفصیل
        ///
        public string ErrorInsertTafsil
        {
            get
            {
                return GetValue("خطا در ثبت تفصیل");
            }
        }

        ///
        /// خطا در ویرایش تفصیل
        ///
        public string ErrorEditTafsil
        {
            get
            {
                return GetValue("خطا در ویرایش تفصیل");
            }
        }

        ///
        /// خطا در حذف تفصیل
        ///
        public string ErrorDeleteTafsil
        {
            get
            {
                return GetValue("خطا در حذف تفصیل");
            }
        }

        ///
        /// خطا در ثبت شرح استاندارد
        ///
        public string ErrorInsertStandardSummery
        {
            get
            {
                return GetValue("خطا در ثبت شرح استاندارد");
            }
        }
    }
}
