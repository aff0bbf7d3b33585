/*
 * Gives Translate a long list of read-only string properties. Each one hands a fixed Persian
 * literal to GetValue and returns whatever GetValue gives back. No property stores its result or
 * holds state, so every read calls GetValue again with the same argument. Every member has the
 * same one-line shape and differs only in its name and literal. The literals cover document
 * states, user and branch actions, warehouse, cash desk, account and bank operations, and
 * monthly-limit messages.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    public partial class Translate : ITranslate
    {
        /// <summary>
        /// Each property is expression-bodied, so its getter runs on every access. GetValue
        /// receives the exact literal, character for character, and its return value is passed
        /// straight through, with no fallback or null check here. Changing even spacing or one
        /// letter in a literal changes the argument GetValue sees. Renaming a property changes only
        /// the member name that callers use.
        /// </summary>
        public string ClosingAccountsDocument => GetValue("سند بستن حسابها");
        public string ClosingDocument => GetValue("سند اختتامیه");
        /// <summary>
        /// Definitive and InDefinite differ only by a negating prefix in the literal. They are
        /// still two separate arguments to GetValue, and neither result is derived from the other.
        /// </summary>
        public string Definitive => GetValue("قطعی");
        public string InDefinite => GetValue("غیر قطعی");
        public string Note => GetValue("یادداشت");
        public string NoTracking => GetValue("بدون رهگیری");
        public string NumberBarcode => GetValue("بارکد تعدادی");
        public string OpeningDocument => GetValue("سند افتتاحیه");
        /// <summary>
        /// The words passed by Temporary, Definitive and Note also appear inside the longer
        /// accounting-document messages further down, such as ConvertTemporaryToDefinitiveDocument.
        /// Those are separate full literals, not built from these short ones, so editing one leaves
        /// the other unchanged.
        /// </summary>
        public string Temporary => GetValue("موقت");
        /// <summary>
        /// Finalize, Finalized and NotFinalized pass three separate literals built on the same root
        /// word. The action form and the two state forms are distinct arguments, so one cannot
        /// stand in for another without changing what GetValue receives.
        /// </summary>
        public string Finalize => GetValue("نهایی");
        public string Finalized => GetValue("نهایی شده");
        public string NotFinalized => GetValue("نهایی نشده");
        public string WeightBarcode => GetValue("بارکد وزنی");
        public string AccountBalance => GetValue("مانده حساب");
        public string Align => GetValue("تراز نمودن");
        public string CopyCurrentRow => GetValue("کپی از سطر جاری");
        public string CopyFieldValueFromPreviousRow => GetValue("کپی مقدار فیلد از سطر قبل");
        public string DeleteCurrentRow => GetValue("حذف سطر جاری");
        public string DisplayAccountTurnover => GetValue("مشاهده گردش حساب");
        /// <summary>
        /// The literal names both sides of an entry, debtor then creditor, in that order. The
        /// getter only returns a label for the action and swaps no values itself.
        /// </summary>
        public string ExchangeDebtorAndCreditor => GetValue("عوض کردن بدهکار و بستانکار");
        public string InsertNewRow => GetValue("ایجاد سطر جدید");


        /// <summary>
        /// The literal is just the currency name. No amount or number formatting is applied here,
        /// so this property never adds a figure to the label.
        /// </summary>
        public string Rial => GetValue("ریال");

        public string Female => GetValue("زن");
        public string Male => GetValue("مرد");
        /// <summary>
        /// _True keeps its leading underscore. It and Legal pass the two contrasting Persian terms
        /// for a natural person and a legal person, each as its own GetValue call.
        /// </summary>
        public string _True => GetValue("حقیقی");
        public string Legal => GetValue("حقوقی");

        public string Serial => GetValue("سریال");
        public string Part => GetValue("پارت");
        public string ExpireDate => GetValue("تاریخ انقضا");
        public string CustomMade => GetValue("سفارشی");

        public string Other => GetValue("سایر");

        public string AllItems => GetValue("همه موارد");

        /// <summary>
        /// LoginFailed and SuccessfulLogin pass short two-word outcomes. The ...WasSuccessful
        /// members below pass complete sentences instead.
        /// </summary>
        public string LoginFailed => GetValue("ورود ناموفق");

        public string SuccessfulLogin => GetValue("ورود موفق");

        public string ChangeUserPassword => GetValue("تعویض کلمه عبور کاربر");

        public string ChangeUserPasswordWasSuccessful => GetValue("کلمه عبور با موفقیت تعویض شد");

        public string ValtelixCloudSoftware => GetValue("نرم افزار ابری قیاس");

        public string DeleteAllInformation => GetValue("حذف تمامی اطلاعات");

        public string InsertUser => GetValue("ایجاد کاربر");

        public string EditUser => GetValue("ویرایش کاربر");

        public string DeleteUser => GetValue("حذف کاربر");

        public string ChangeUserImage => GetValue("تعویض تصویر کاربر");

        public string ChangeUserSignature => GetValue("تعویض امضای کاربر");

        /// <summary>
        /// The ...WasSuccessful properties pass complete Persian sentences that report a finished
        /// action with a past-tense verb. Their plain counterparts, such as InsertUser, pass only
        /// the action's name, so the two kinds of literal are not interchangeable.
        /// </summary>
        public string InsertUserWasSuccessful => GetValue("کاربر با موفقیت ایجاد شد");

        public string EditUserWasSuccessful => GetValue("کاربر با موفقیت ویرایش شد");

        public string DeleteUserWasSuccessful => GetValue("کاربر با موفقیت حذف شد");

        public string ChangeUserImageWasSuccessful => GetValue("تصویر کاربر با موفقیت تعویض شد");

        public string ChangeUserSignatureWasSuccessful => GetValue("امضای کاربر با موفقیت تعویض شد");
        public string InsertBulletinWasSuccessful => GetValue("بولتن با موفقیت ایجاد شد");

        public string EditBulletinWasSuccessful => GetValue("بولتن با موفقیت ویرایش شد");

        public string DeleteBulletinWasSuccessful => GetValue("بولتن با موفقیت حذف شد");

        /// <summary>
        /// The literal ends with the words for "with number" and has no placeholder such as {0}.
        /// This getter therefore cannot insert a check number; any number has to be joined to its
        /// result after it returns.
        /// </summary>
        public string FundCheckWithNumber => GetValue("چک نزد صندوق به شماره");
        public string PayCheckWithNumber => GetValue("چک پرداختنی به شماره");

        public string ChangeFiscalYear => GetValue("تغییر سال مالی جاری");

        public string ChangeFiscalYearWasSuccessful => GetValue("سال مالی جاری با موفقیت تغییر کرد");

        public string InsertCurrencyWasSuccessful => GetValue("ارز با موفقیت ایجاد شد");

        public string DeleteCurrencyWasSuccessful => GetValue("ارز با موفقیت حذف شد");

        public string InsertCurrencyRateWasSuccessful => GetValue("نرخ ارز با موفقیت ثبت شد");

        public string EditCurrencyRateWasSuccessful => GetValue("نرخ ارز با موفقیت ویرایش شد");

        public string DeleteCurrencyRateWasSuccessful => GetValue("نرخ ارز با موفقیت حذف شد");

        /// <summary>
        /// The customer-group messages wrap the action in a longer "operation ... was carried out"
        /// sentence. The user and branch messages name their object directly instead. Either way,
        /// each is a single fixed argument.
        /// </summary>
        public string InsertCustomerGroupOperationWasSuccessful => GetValue("عملیات ثبت گروه اشخاص با موفقیت انجام شد");

        public string EditCustomerGroupOperationWasSuccessful => GetValue("عملیات ویرایش گروه اشخاص با موفقیت انجام شد");
        public string DeleteCustomerGroupOperationWasSuccessful => GetValue("عملیات حذف گروه اشخاص با موفقیت انجام شد");
        public string DeleteCustomer => GetValue("حذف طرف حساب");
        public string DeleteCustomerWasSuccessful => GetValue("حذف طرف حساب با موفقیت انجام شد");
        public string InsertBranch => GetValue("ایجاد شعبه");
        public string EditBranch => GetValue("ویرایش شعبه");
        public string DeleteBranch => GetValue("حذف شعبه");
        public string InsertBranchWasSuccessful => GetValue("شعبه با موفقیت ایجاد شد");
        public string EditBranchWasSuccessful => GetValue("شعبه با موفقیت ویرایش شد");
        public string DeleteBranchWasSuccessful => GetValue("شعبه با موفقیت حذف شد");

        public string ChangeActiveBranchForUser => GetValue("تعویض شعبه فعال برای کاربر");

        public string InsertRole => GetValue("ایجاد نقش سازمان");

        public string EditRole => GetValue("ویرایش نقش سازمان");

        public string DeleteRole => GetValue("حذف نقش سازمان");

        public string InsertRoleWasSuccessful => GetValue("نقش سازمان با موفقیت ثبت شد");

        /// <summary>
        /// Backup names the action. BackupingOperationWasSuccessful and
        /// BackupingInformationSuccessfullyRestor report a finished backup and a finished restore
        /// with two different sentences.
        /// </summary>
        public string Backup => GetValue("پشتیبان گیری");

        public string BackupingOperationWasSuccessful => GetValue("عملیات پشتیبان گیری با موفقیت انجام شد");

        public string BackupingInformationSuccessfullyRestor => GetValue("اطلاعات پشتیبان با موفقیت بازیابی شد");

        public string SystemUpdate => GetValue("بروز رسانی سیستم");

        public string SystemUpdateWasSuccessful => GetValue("بروز رسانی سیستم با موفقیت انجام شد");

        /// <summary>
        /// AddColumnToTable, AddRelationBetweenTable, AddTable and ExecuteDatabaseCommands pass
        /// labels for single schema changes. GeneralSoftwareChanges and DatabaseChanges pass
        /// broader headings. None of these getters performs or checks a change.
        /// </summary>
        public string AddColumnToTable => GetValue("افزودن ستون به جدول");

        public string AddRelationBetweenTable => GetValue("افزودن رابطه بین جدول");

        public string ExecuteDatabaseCommands => GetValue("اجرای دستورات دیتابیس");

        public string GeneralSoftwareChanges => GetValue("تغییرات عمومی نرم افزار");

        public string AddTable => GetValue("افزودن جدول");

        public string DatabaseChanges => GetValue("تغییرات دیتابیس");

        public string UpdateCompanyInfo => GetValue("ویرایش مشخصات مالک نرم افزار");

        public string UpdateCompanyInfoWasSuccessful => GetValue("مشخصات مالک نرم افزار با موفقیت ویرایش شد");

        /// <summary>
        /// Open and Close pass the adjectives for an open and a closed state, not the verbs for
        /// opening and closing.
        /// </summary>
        public string Open => GetValue("باز");

        public string To => GetValue("به");

        public string Buy => GetValue("خرید");

        public string Close => GetValue("بسته");

        public string NoDiscount => GetValue("فاقد تخفیف");

        public string BankCode => GetValue("کد بانک");

        public string CheckNumber => GetValue("شماره چک");

        public string CustomerName => GetValue("نام مشتری");

        public string InvoiceType => GetValue("نوع فاکتور");

        public string Price => GetValue("مبلغ");

        public string PostalCode => GetValue("کد پستی");

        public string Mobile => GetValue("تلفن همراه");

        public string Email => GetValue("پست الکترونیکی");

        public string Address => GetValue("آدرس");

        public string Intermediary => GetValue("واسطه");

        public string Manufacturer => GetValue("سازنده");

        public string Model => GetValue("مدل");

        public string ProductId => GetValue("شناسه کالا");

        public string ProductName => GetValue("نام کالا");

        public string ProductBarcode => GetValue("بارکد کالا");

        public string ProductGroupCode => GetValue("کد گروه کالا");

        public string ProductUnit => GetValue("کد واحد کالا");

        public string InsertProduct => GetValue("ایجاد کالا");

        public string EditProduct => GetValue("ویرایش کالا");

        public string DeleteProduct => GetValue("حذف کالا");

        public string InsertProductGroup => GetValue("ایجاد گروه کالا");

        public string EditProductGroup => GetValue("ویرایش گروه کالا");

        public string DeleteProductGroup => GetValue("حذف گروه کالا");

        public string ProductGroups => GetValue("گروه کالا ها");

        public string TafsilId => GetValue("شناسه تفصیل");

        public string TafsilGroupCode => GetValue("کد گروه تفصیل");

        public string ProvinceCode => GetValue("کد استان");

        public string CityCode => GetValue("کد شهر");

        public string PurchasePrice => GetValue("قیمت خرید");

        public string SalePrice => GetValue("قیمت فروش");

        public string Sale=> GetValue("فروش");

        public string Tel => GetValue("تلفن");

        public string TrackingCode => GetValue("کد رهگیری");

        public string Shelf => GetValue("قفسه");

        public string Supplier => GetValue("تامین کننده");

        public string Staff => GetValue("کارکنان");

        public string Warehouse => GetValue("انبار");

        /// <summary>
        /// NoAddedValue and WithoutAddedValue, like ValueAddedWithinPrice and ValueAddedInPrice,
        /// use different Persian wording for close meanings. They remain separate arguments, and a
        /// caller gets whichever literal the property it reads passes.
        /// </summary>
        public string ValueAdded => GetValue("ارزش افزوده");

        public string HasAddedValue => GetValue("دارای ارزش افزوده");

        public string NoAddedValue => GetValue("بدون ارزش افزوده");

        public string WithoutAddedValue => GetValue("فاقد ارزش افزوده");

        public string ValueAddedWithinPrice => GetValue("ارزش افزوده در داخل قیمت");

        public string ValueAddedInPrice => GetValue("ارزش افزوده در دل قیمت");

        /// <summary>
        /// The Total... and Detail... receipt labels come in parallel sets for cash, check, card
        /// reader and customer credit. They are headings only and carry no sums.
        /// </summary>
        public string ReceiveCash => GetValue("دریافت نقد");

        public string ReceivedCheck => GetValue("دریافت چک");

        public string ReceiveType => GetValue("نوع دریافت");

        public string TotalReceived => GetValue("مجموع کل دریافت ها");

        public string TotalReceivedCardReader => GetValue("مجموع دریافت های کارتخوان");

        public string TotalReceivedCash => GetValue("مجموع دریافت های نقدی");

        public string TotalReceivedCheck => GetValue("مجموع دریافت های چک");

        public string TotalReceivedCustomerCredit => GetValue("مجموع دریافت های اعتبار مشتری");

        public string DetailReceivingCardReader => GetValue("ریز دریافت های کارت خوان");

        public string DetailReceivingCash => GetValue("ریز دریافت های نقدی");

        public string DetailReceivingCheck => GetValue("ریز دریافت های چک");

        public string DetailReceivingCustomerCredit => GetValue("ریز دریافت های اعتبار مشتری");

        public string CashDeskUser => GetValue("نام کاربر صندوق");

        public string ClosingCashDesk => GetValue("بستن صندوق فروشگاهی");

        public string SalesCashDeskInitialInventory => GetValue("موجودی اولیه صندوق فروش");

        /// <summary>
        /// Expected, counted and disputed cash-desk amounts appear here only as labels. These
        /// getters compute nothing, including any difference between counted and expected amounts.
        /// </summary>
        public string SumExpectedCashDeskAmount => GetValue("جمع مبلغ مورد انتظار صندوق");

        public string SumCashDeskCountedAmount => GetValue("جمع مبلغ شمارش شده صندوق");

        public string SumCashDeskDisputedAmount => GetValue("جمع مبلغ مورد اختلاف صندوق");

        public string TimeClosingCashRegister => GetValue("زمان بستن صندوق فروش");

        public string TimeOpenCashRegister => GetValue("زمان باز کردن صندوق فروش");

        public string ReturnOperationOfClosingCashDeskWasSuccessful => GetValue("عملیات برگشت بستن صندوق با موفقیت انجام شد");

        public string ClosingCashDeskWasSuccessful => GetValue("سند بستن صندوق با موفقیت انجام شد");

        /// <summary>
        /// These phrases end with the word for "number", and the literal holds no placeholder for
        /// the cash desk or shop number. The number is therefore never part of what the property
        /// returns.
        /// </summary>
        public string ForReceiveCashFromSettlementOfCashDeskWithNumber => GetValue("بابت تسویه صندوق دریافتی نقد صندوق شماره");

        public string ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber => GetValue("بابت دریافت چک از تسویه صندوق فروشگاه شماره");

        public string ForDepositToCardReaderBankOfStoreCashDeskWithNumber => GetValue("بابت واریز به بانک کارت خوان از صندوق فروشگاه شماره");

        public string IssuedFromSalesSystemToClosingStoreCashDeskWithNumber => GetValue("صادره از سیستم فروش بابت بستن صندوق فروشگاهی شماره");

        public string IssuedFromTrsSystemToClosingStoreCashDeskWithNumber => GetValue("صادره از سیستم خزانه بابت بستن صندوق فروشگاهی شماره");

        public string IssuedFromSalesSystemForClosingCashDeskOfReturnSalesDocuments => GetValue("صادره از سیستم فروش بابت بستن صندوق اسناد برگشت از فروش");

        public string ForPaymentFromCashDeskForReturnCashDeskSalesWithNumber => GetValue("بابت پرداخت از صندوق بابت مرجوعی فروش صندوق شماره");

        public string InsertStore => GetValue("درج انبار");

        public string EditStore => GetValue("ویرایش انبار");

        public string DeleteStore => GetValue("حذف انبار");

        /// <summary>
        /// ForInventoryOfFirstCourse and ForClosingFinancialCourse begin with the same "for" word
        /// as the cash-desk phrases above. Like those, they carry no date, amount or number.
        /// </summary>
        public string ForInventoryOfFirstCourse => GetValue("بابت موجودی اول دوره");

        public string ForClosingFinancialCourse => GetValue("بابت بستن دوره مالی");

        /// <summary>
        /// The literal contains a full stop followed by the words for "product codes", with nothing
        /// after them. Any codes have to be appended to the returned string by whoever uses it.
        /// </summary>
        public string InsertProductCreditInStore => GetValue("ایجاد اعتبار کالا در انبار. کدهای کالا");

        public string DeleteProductCreditInStore => GetValue("حذف اعتبار کالا در انبار. کدهای کالا");

        public string InsertProductCreditInStoreWasSuccessful => GetValue("عملیات ثبت اعتبار کالا در انبار با موفقیت انجام شد");

        public string DeleteProductCreditInStoreWasSuccessful => GetValue("عملیات حذف اعتبار کالا در انبار با موفقیت انجام شد");

        public string InsertStoreHandling => GetValue("ایجاد دوره انبارگردانی");

        public string UpdateStoreHandling => GetValue("ویرایش دوره انبارگردانی");

        public string DeleteStoreHandling => GetValue("حذف دوره انبارگردانی");

        public string SuccessfullSaveStoreHandling => GetValue("دوره انبارگردانی با موفقیت ثبت شد");

        public string SuccessfullDeleteStoreHandling => GetValue("دوره انبارگردانی با موفقیت حذف شد");

        public string UpdateTag => GetValue("ویرایش تگ");

        public string IssuedFromBuySellAndWarehouseSystem => GetValue("صادرشده از سیستم خرید فروش و انبار");

        public string ChangeDocumentsState => GetValue("تغییر وضعیت اسناد");

        public string InsertUnit => GetValue("ایجاد واحد سنجش");

        public string EditUnit => GetValue("ویرایش واحد سنجش");

        public string DeleteUnit => GetValue("حذف واحد سنجش");

        public string InsertShoppingCenter => GetValue("ایجاد مرکز خرید و فروش");

        public string EditShoppingCenter => GetValue("ویرایش مرکز خرید و فروش");

        public string DeleteShoppingCenter => GetValue("حذف مرکز خرید و فروش");

        public string InsertDocumentType => GetValue("درج نوع سند");

        public string EditDocumentType => GetValue("ویرایش نوع سند");

        public string DeleteDocumentType => GetValue("حذف نوع سند");

        /// <summary>
        /// These headings name balance-sheet groups (current and non-current assets and
        /// liabilities, shareholders) plus disciplinary and temporary accounts. They carry no
        /// account codes and no ordering.
        /// </summary>
        public string CurrentAssets => GetValue("دارایی های جاری");

        public string NonCurrentAssets => GetValue("دارایی های غیر جاری");

        public string CurrentLiabilities => GetValue("بدهی های جاری");

        public string NonCurrentLiabilities => GetValue("بدهی های غیر جاری");

        public string ShareHolders => GetValue("صاحبان سهام");

        public string DisciplinaryAccounts => GetValue("حساب های انتظامی");

        public string TemporaryAccount => GetValue("حساب موقت");

        public string Accounts => GetValue("حسابها");

        public string Group => GetValue("گروه");

        public string CostCenters => GetValue("مراکز هزینه");

        public string Active => GetValue("فعال");

        public string InActive => GetValue("غیر فعال");

        public string RegisterNumeral => GetValue("ثبت تعدادی");

        public string RegisterWithSettlement => GetValue("ثبت با تسویه");

        public string NotApproved => GetValue("تائید نشده");

        public string RemainingBefor => GetValue("مانده از قبل");

        public string InEffective => GetValue("بی تاثیر");

        public string InEffectiveInProfitAndLoss => GetValue("بی تاثیر در سود و زیان");

        public string ValtelixDefaultPattern => GetValue("الگوی پیش فرض قیاس");

        /// <summary>
        /// This literal is written with the Arabic letter yeh (U+064A), where nearby literals use
        /// the Persian ی (U+06CC). The two look alike but are different characters, so retyping the
        /// word can change the exact argument GetValue receives.
        /// </summary>
        public string RegistrationFromSubsystem => GetValue("مورد ثبت از زير سيستم");

        /// <summary>
        /// Credit and Debt pass nouns for the two balance sides. The ...DuringThePeriod and
        /// ...InProfitAndLoss members qualify those same sides, and CreditCreditCeiling and
        /// DebtCreditCeiling pass limit labels. None of them includes a value.
        /// </summary>
        public string Credit => GetValue("بستانکاری");

        public string CreditorInProfitAndLoss => GetValue("بستانکار در سود و زیان");

        public string CreditorDuringThePeriod => GetValue("بستانکار طی دوره");

        public string CreditCreditCeiling => GetValue("سقف اعتبار بستانکاری");

        public string Debt => GetValue("بدهکاری");

        public string DebtorDuringThePeriod => GetValue("بدهکار طی دوره");

        public string DebtorInProfitAndLoss => GetValue("بدهکار در سود و زیان");

        public string DebtCreditCeiling => GetValue("سقف بدهی");

        public string InsertAccountGroup => GetValue("درج گروه حساب");

        public string EditAccountGroup => GetValue("ویرایش گروه حساب");

        public string DeleteAccountGroup => GetValue("حذف گروه حساب");

        public string InsertTotalAccount => GetValue("درج حساب کل");

        public string EditTotalAccount => GetValue("ویرایش حساب کل");

        public string DeleteTotalAccount => GetValue("حذف حساب کل");

        /// <summary>
        /// The account group, total account and MoainAccount labels use the same three verbs for
        /// insert, edit and delete. They differ only in the noun for the account level.
        /// </summary>
        public string InsertMoainAccount => GetValue("درج حساب معین");

        public string EditMoainAccount => GetValue("ویرایش حساب معین");

        public string DeleteMoainAccount => GetValue("حذف حساب معین");

        /// <summary>
        /// The three StandardSummery action labels use a longer verb form. The three success
        /// sentences that follow state the result in the past tense.
        /// </summary>
        public string InsertStandardSummery => GetValue("اضافه کردن شرح استاندارد");

        public string EditStandardSummery => GetValue("ویرایش کردن شرح استاندارد");

        public string DeleteStandardSummery => GetValue("حذف کردن شرح استاندارد");

        public string InsertStandardSummeryWasSuccessful => GetValue("شرح استاندارد با موفقیت ثبت شد");

        public string EditStandardSummeryWasSuccessful => GetValue("شرح استاندارد با موفقیت ویرایش شد");

        public string DeleteStandardSummeryWasSuccessful => GetValue("شرح استاندارد با موفقیت حذف شد");

        public string AllMoains => GetValue("همه معین ها");

        public string ConfirmationOfNumericalControl => GetValue("تائید کنترل تعدادی شده");

        public string ForCurrencyExchange => GetValue("بابت تسعیر ارز");

        public string CurrencyExchangeDocument => GetValue("سند تسعیر ارز");

        public string FloatingAccount => GetValue("حساب شناور");

        public string FloatingTafsils => GetValue("تفصیل های شناور");

        public string Tafsils => GetValue("تفصیل ها");

        public string InsertTafsil => GetValue("درج تفصیل");

        public string EditTafsil => GetValue("ویرایش تفصیل");

        public string DeleteTafsil => GetValue("حذف تفصیل");

        public string TotalAccount => GetValue("حساب کل");

        public string InsertBankConflict => GetValue("اضافه کردن بانک مغایریت");

        public string EditBankConflict => GetValue("ویرایش کردن بانک مغایریت");

        public string DeleteBankConflict => GetValue("حذف مغایرت بانکی");

        public string InsertBankTurnoverList => GetValue("ثبت گردش بانک");

        /// <summary>
        /// The bank-relation labels follow the same action-plus-success pairing as the
        /// bank-conflict ones. The sentence for DeleteRelationtWasSuccessful mentions only a
        /// relation, with no bank term.
        /// </summary>
        public string InsertBankConflictRelation => GetValue("ایجاد رابطه مغایرت بانکی");

        public string DeleteBankConflictRelation => GetValue("حذف رابطه مغایرت بانکی");

        public string InsertBankConflictWasSuccessful => GetValue("مغایرت بانک با موفقیت ثبت شد");

        public string EditBankConflictWasSuccessful => GetValue("مغایرت بانک با موفقیت ویرایش شد");

        public string DeleteBankConflictWasSuccessful => GetValue("مغایرت بانکی با موفقیت حذف شد");

        public string InsertBankTurnoverListWasSuccessful => GetValue("لیست گردش بانک با موفقیت ثبت شد");

        public string InsertBankConflicRelationtWasSuccessful => GetValue("ایجاد رابطه با موفقیت ثبت شد");

        public string DeleteRelationtWasSuccessful => GetValue("رابطه با موفقیت حذف شد");

        public string DeleteAccountingDocument => GetValue("حذف سند حسابداری");

        public string InsertNewAccountingDocument => GetValue("ایجاد سند حسابداری جدید");

        /// <summary>
        /// The literal ends with "with number" and has no placeholder. Any document number must be
        /// added to the returned text.
        /// </summary>
        public string SplitDocumentWithNumber => GetValue("تجزیه سند به شماره");

        public string CombineDocuments => GetValue("ترکیب سند های");

        /// <summary>
        /// The literal ends with the words for "up to date" and includes no date. Any date has to
        /// be supplied outside this getter.
        /// </summary>
        public string FinalizeDocuments => GetValue("نهایی کردن اسناد تا تاریخ");

        public string TransferAccounts => GetValue("انتقال حساب ها");

        public string ConvertTemporaryToDefinitiveDocument => GetValue("تبدیل سند موقت به قطعی");

        public string ConvertDefinitiveToTemporaryDocument => GetValue("تبدیل سند قطعی به موقت");

        /// <summary>
        /// These three success sentences correspond to the Note, Temporary and Definitive states
        /// near the top. Each repeats the state word inside its own literal rather than reading
        /// those properties.
        /// </summary>
        public string InsertDocumentAsNoteWasSuccessful => GetValue("سند حسابداری بصورت یاداشت با موفقیت ثبت شد");

        public string InsertDocumentAsTemporaryWasSuccessful => GetValue("سند حسابداری به صورت موقت با موفقیت ثبت شد");

        public string InsertDocumentAsDefinitiveWasSuccessful => GetValue("سند حسابداری به صورت قطعی با موفقیت ثبت شد");

        public string SplitDocumentOperationWasSuccessful => GetValue("عملیات تجزیه سند با موفقیت انجام شد");

        public string CombineDocumentOperationWasSuccessful => GetValue("عملیات ترکیب با موفقیت انجام شد");

        public string FinalizeDocumentWasSuccessful => GetValue("نهایی کردن اسناد با موفقیت انجام شد");

        public string TransferAccountsWasSuccessful => GetValue("انتقال حساب ها با موفقیت انجام شد");

        public string ConvertTemporaryToDefinitiveDocumentOperationWasSuccessful => GetValue("عملیات تبدیل سند موقت به قطعی با موفقیت انجام شد");

        public string ConvertDefinitiveToTemporaryDocumentOperationWasSuccessful => GetValue("عملیات تبدیل سند قطعی به موقت با موفقیت انجام شد");

        /// <summary>
        /// Each limit message is two Persian sentences. The first says that the number of a
        /// document kind registered in a month is over the allowed limit, and the second suggests
        /// upgrading the product for more features. No count or limit value is embedded in the
        /// message.
        /// </summary>
        public string MaxDocCountLimit => GetValue("تعداد سند حسابداری ثبت شده در ماه بیش از حد مجاز است. می توانید با ارتقا محصول خود از قابلیت های بیشتری بهره ببرید");

        public string MaxAnDocCountLimit => GetValue("تعداد سند انبار ثبت شده در ماه بیش از حد مجاز است. می توانید با ارتقا محصول خود از قابلیت های بیشتری بهره ببرید");

        public string MaxPayReceiveCountLimit => GetValue("تعداد سند دریافت پرداخت ثبت شده در ماه بیش از حد مجاز است. می توانید با ارتقا محصول خود از قابلیت های بیشتری بهره ببرید");

        public string MaxFactorCountLimit => GetValue("تعداد فاکتور ثبت شده در ماه بیش از حد مجاز است. می توانید با ارتقا محصول خود از قابلیت های بیشتری بهره ببرید");

        /// <summary>
        /// The last limit message has the same two-sentence form and names payslips as the counted
        /// item. All five limit messages share an identical second sentence, so changing that
        /// wording means editing every one of the five literals.
        /// </summary>
        public string MaxSalaryWageCountLimit => GetValue("تعداد فیش حقوقی ثبت شده در ماه بیش از حد مجاز است. می توانید با ارتقا محصول خود از قابلیت های بیشتری بهره ببرید");

    }
}
