/*
 * Supplies the validation and error messages for accounts, activation, fiscal years, currencies,
 * persons, access management, accounting documents, bank reconciliation and treasury as read-only
 * string properties of the partial Translate class. Each property body passes one fixed Persian
 * sentence to GetValue and returns what GetValue gives back, so that sentence is the only input
 * and GetValue decides the text callers see. Nothing is cached here, so every read calls GetValue
 * again and reflects whatever it consults at that moment. The properties share no state with one
 * another and need no call order.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    public partial class Translate : ITranslate
    {
        #region Account

        /// <summary>
        /// The Persian literal is the entire argument to GetValue. Any edit to it changes what
        /// GetValue receives, including added or removed spaces and swapping Arabic-block letters
        /// for Persian ones. Treat the literal as both message and input when rewording.
        /// </summary>
        public string MobileIncorrect { get { return GetValue("شماره همراه وارد شده اشتباه است"); } }
        public string MobileNotRegistered { get { return GetValue("موبایل کاربر در سیستم ثبت نشده است"); } }
        public string MobileNotEntered { get { return GetValue("شماره موبایل وارد نشده است"); } }
        /// <summary>
        /// This and the next property differ from MobileNotEntered and MobileNotValid in their
        /// text. They refer to a user already named in the context ("the above user") rather than
        /// to the value just typed.
        /// </summary>
        public string UserMobileNotEntered { get { return GetValue("برای کاربر فوق شماره تلفن همراه وارد نشده است"); } }
        public string UserMobileNotValid { get { return GetValue("شماره تلفن همراه کاربر فوق نامعتبر می باشد"); } }
        /// <summary>
        /// The text concerns the mobile number stored on a counter-party record in the system, not
        /// the number being entered by the current user.
        /// </summary>
        public string TarafHesabMobileNotEntered { get { return GetValue("شماره موبایل طرف حساب در سیستم وارد نشده است"); } }
        /// <summary>
        /// This one and EmailNotValid pass different sentences. One says the entered address is
        /// wrong and the other says it is not valid, so GetValue receives two distinct arguments.
        /// </summary>
        public string EmailIncorrect { get { return GetValue("پست الکترونیکی وارد شده اشتباه است"); } }
        public string EmailNotValid { get { return GetValue("پست الکترونیکی معتبر نمی باشد"); } }
        public string PleaseEnterYourMobile { get { return GetValue("لطفا شماره همراه را وارد نمایید"); } }
        public string MobileNotValid { get { return GetValue("شماره همراه معتبر نمی باشد"); } }
        /// <summary>
        /// The text reports a mobile number already assigned to a different user.
        /// Duplicate-user-name and user-count messages follow for the other registration checks.
        /// </summary>
        public string MobileAlreadyDefinedForAnotherUser { get { return GetValue("شماره همراه قبلا برای کاربر دیگری تعریف شده است"); } }
        public string DuplicateUserName { get { return GetValue("نام کاربر تکراریست"); } }
        public string MaxUserCountLimit { get { return GetValue("تعداد کاربر ثبت شده بیش از حد مجاز است"); } }
        /// <summary>
        /// Four near-synonymous code messages follow: validation code wrong, validation code
        /// invalid, received code wrong, and activation code invalid. Each passes its own literal,
        /// so each yields a separate GetValue result.
        /// </summary>
        public string ValidationCodeIncorrect { get { return GetValue("کد اعتبارسنجی اشتباه وارد شده است"); } }
        public string ValidationCodeInvalid { get { return GetValue("کد اعتبار سنجی نامعتبر است"); } }
        public string ReceivedCodeIncorrect { get { return GetValue("کد دریافت شده صحیح نمی باشد"); } }
        public string ActivationCodeInvalid { get { return GetValue("کد فعالسازی نامعتبر می باشد"); } }
        public string CaptchaIncorrect { get { return GetValue("کاراکترهای تصویر را اشتباه وارد نموده اید"); } }
        /// <summary>
        /// The text says the authentication identifier was not found. IdInvalid below covers a
        /// malformed identifier instead.
        /// </summary>
        public string AuthenticationIDNotFound { get { return GetValue("شناسه احراز هویت یافت نشد"); } }
        public string IdInvalid { get { return GetValue("شناسه نا معتبر"); } }

        #endregion

        #region AccountingControl

        /// <summary>
        /// The text states an either-or rule: only one of the two values, code or ID, may be
        /// supplied, not both.
        /// </summary>
        public string JustEnterCodeOrID { get { return GetValue("فقط یکی از مقدارهای کد یا شناسه را وارد کنید"); } }

        #endregion

        #region ActivationPanel

        /// <summary>
        /// The lock messages that follow cover an invalid serial, a lock already installed on
        /// another system, and failures while activating or while recording activation data.
        /// </summary>
        public string SerialInvalid { get { return GetValue("شماره سریال نامعتبر است"); } }
        public string LockSerialInvalid { get { return GetValue("شماره قفل نامعتبر است"); } }
        public string LockSerialAlreadyInstalledOnAnotherSystem { get { return GetValue("قفل قبلا در سیستم دیگری نصب شده است"); } }
        public string ActivatingLockSerialHasError { get { return GetValue("فعال سازی قفل با خطا مواجه گردید"); } }
        public string RecordingLockSerialInfoHasError { get { return GetValue("ثبت اطلاعات فعال سازی قفل با خطا مواجه گردید"); } }

        #endregion

        #region ActivePanel

        /// <summary>
        /// The text reports that an internet connection is not possible.
        /// </summary>
        public string InternetConnectionIsNotPossible { get { return GetValue("ارتباط با اینترنت مقدور نمی باشد"); } }

        #endregion

        #region Authentication

        /// <summary>
        /// The text says the lock is not installed. This is separate from the activation-panel lock
        /// messages above.
        /// </summary>
        public string LockSerialNotInstall { get { return GetValue("قفل شما نصب نشده"); } }
        public string DateExpired { get { return GetValue("تاریخ منقضی شده"); } }
        /// <summary>
        /// This is a two-sentence literal: online working time has ended, and the user must log in
        /// again.
        /// </summary>
        public string YourOnlineOperationExpiredLoginAgain { get { return GetValue("مدت زمان کارکرد آنلاین شما به پایان رسیده است. بایستی مجددا وارد سیستم شوید"); } }
        /// <summary>
        /// The text restricts use of the program to the Android version.
        /// </summary>
        public string OnlyAllowedToUseAndroidVersion { get { return GetValue("شما تنها با نسخه اندروید مجاز به استفاده از برنامه هستید"); } }

        #endregion

        #region BackOffice

        public string SelectFile { get { return GetValue("فایل را انتخاب نمایید"); } }

        #endregion

        #region Commons

        /// <summary>
        /// The text concerns a duplicate short language name, not a duplicate full language name.
        /// </summary>
        public string DuplicateLanguage { get { return GetValue("نام مخفف زبان تکراریست"); } }

        #endregion

        #region ConnectionLanguage

        public string UnableToConnectToServer { get { return GetValue("ارتباط با سرور مقدور نمی باشد"); } }

        #endregion

        #region Common

        /// <summary>
        /// Regions only fold the editor view. The repeated "Common" region here and further down,
        /// and the separate "Commons" one, have no effect on the compiled properties or on
        /// GetValue.
        /// </summary>
        public string ServerSettingsNotFound { get { return GetValue("تنظیمات سرور یافت نشد"); } }

        #endregion

        #region DatabsesLanguage

        /// <summary>
        /// The first text reports that backup data cannot be restored. The second reports that a
        /// backup cannot be made.
        /// </summary>
        public string UnableRecoverBackupData { get { return GetValue("عدم امکان بازیابی اطلاعات پشتیبان"); } }
        public string UnableToBackup { get { return GetValue("عدم امکان پشتیبان گیری"); } }

        #endregion

        #region Common

        public string CouldNotConnectToDatabase { get { return GetValue("ارتباط با پایگاه داده برقرار نشد"); } }

        #endregion

        #region FundamentalInfo

        public string NoFiscalYearDefined { get { return GetValue("هیچ سال مالی ای تعریف نشده"); } }
        /// <summary>
        /// The long text says editing of this base information is disabled to stay consistent with
        /// a training booklet and a shared data structure.
        /// </summary>
        public string ToCoordinateWithEducationalBookletEditDisabledByYou { get { return GetValue("جهت هماهنگی با جزوه آموزشی و ساختار یکسان اطلاعات پایه امکان تغییر این اطلاعات از طرف شما غیر فعال شده است"); } }

        #endregion

        #region FundamentalInfo - FiscalYearDefinition

        /// <summary>
        /// In this and the next three literals, the final word is spelled with Arabic-block kaf and
        /// yeh, while earlier words use the Persian forms. Normalizing the letters changes the
        /// argument GetValue receives.
        /// </summary>
        public string PleaseEnterFiscalYearCodeCorrectly { get { return GetValue("لطفا کد سال مالی را درست وارد كنيد"); } }
        public string PleaseEnterFiscalYearNameCorrectly { get { return GetValue("لطفا عنوان سال مالی را درست وارد كنيد"); } }
        public string PleaseEnterFiscalYearFromDateCorrectly { get { return GetValue("لطفا تاریخ ابتدای سال مالی را درست وارد كنيد"); } }
        public string PleaseEnterFiscalYearToDateCorrectly { get { return GetValue("لطفا تاریخ انتهای سال مالی را درست وارد كنيد"); } }
        /// <summary>
        /// The limit 32767 is plain text inside the literal, not a constant the code checks. If the
        /// numeric check elsewhere changes, this sentence must be edited separately.
        /// </summary>
        public string FiscalYearCodeMustLessOf32767 { get { return GetValue("کد سال مالی باید عددی کمتر از 32767 باشد"); } }
        /// <summary>
        /// Properties whose names end in _DeleteImpossible, here and below, pass a two-clause
        /// sentence. The clauses give the blocking reason and then state that deletion is not
        /// possible.
        /// </summary>
        public string TheCodeEnteredForFiscalYearIsDuplicate_CodeAlreadyRegistered { get { return GetValue("کد وارد شده برای سال مالی تکراری است این کد قبلا ثبت شده است"); } }
        public string CannotDeactivateCurrentFiscalYear { get { return GetValue("سال مالی جاری را نمی توانید غیر فعال کنید"); } }
        public string FiscalYearNotEnterCorrectly { get { return GetValue("سال مالی درست وارد نشده است"); } }
        public string CurrentFiscalYearDeleteImpossible { get { return GetValue("امکان حذف سال مالی جاری وجود ندارد"); } }
        /// <summary>
        /// The text combines two rules: the system must keep at least one fiscal year, and the
        /// current fiscal year cannot be deleted.
        /// </summary>
        public string SystemMustHaveAtLeastOneCurrentFiscalYear_DeleteImpossible { get { return GetValue("سیستم باید حداقل یک سال مالی داشته باشد امکان حذف سال مالی جاری وجود ندارد"); } }
        public string FiscalYearHasAlreadyBeenUsed_DeleteImpossible { get { return GetValue("سال مالی مورد نظر قبلا استفاده شده است. امکان حذف وجود ندارد"); } }

        #endregion

        #region FundamentalInfo - CurrencyDefinition

        /// <summary>
        /// The literal has a double space after "لطفا". It also ends with Arabic-block letters, so
        /// it is not identical to a single-spaced, all-Persian rewrite.
        /// </summary>
        public string PleaseEnterCurrencyNameCorrectly { get { return GetValue("لطفا  نام ارز را درست وارد كنيد"); } }
        public string PleaseEnterDecimalCountCurrencyCorrectly { get { return GetValue("لطفا تعداد رقم اعشار ارز را وارد کنید"); } }
        /// <summary>
        /// This and the next text cover two rules: a base currency must exist, and only one base
        /// currency may exist at a time.
        /// </summary>
        public string SystemMustHaveOneBaseCurrency { get { return GetValue("سیستم باید دارای یک ارز پایه باشد"); } }
        public string SystemMustHaveOneBaseCurrencySynchronically { get { return GetValue("سیستم همزمان داری یک ارز پایه میتواند باشد"); } }
        /// <summary>
        /// The text makes changing the base currency, or choosing another currency as base,
        /// conditional on the system having no documents.
        /// </summary>
        public string InCaseOfEditBaseCurrencyOrSelectAnotherCurrencyAsBaseCurrencySystemShouldNotHaveDocument { get { return GetValue("در صورت ویرایش ارز پایه و یا انتخاب ارز دیگری به عنوان ارز پایه سیستم نباید دارای سند باشد"); } }
        public string SystemMustHaveAtLeastOneCurrency { get { return GetValue("سیستم باید دارای حداقل یک ارز باشد"); } }
        /// <summary>
        /// The two delete-blocking texts name their reasons as a defined exchange rate and a
        /// defined detail account.
        /// </summary>
        public string ForThisCurrencyExchangeRateDefined_DeleteImpossible { get { return GetValue("برای این ارز، نرخ ارز تعریف شده است امکان حذف وجود ندارد"); } }
        public string ForThisCurrencyTafsilDefined_DeleteImpossible { get { return GetValue("برای این ارز، حساب تفصیلی تعریف شده است امکان حذف وجود ندارد"); } }

        #endregion

        #region FundamentalInfo - PersonGroupDefinition

        /// <summary>
        /// The group texts here use "persons" in some sentences and "counter-party" in others, so
        /// their wording does not match across these properties.
        /// </summary>
        public string EnterCustomerGroupName { get { return GetValue("نام گروه اشخاص را وارد کنید"); } }
        public string EnteredCustomerGroupNameIsDuplicateAndAlreadyRegisteredInSystem { get { return GetValue("نام گروه اشخاص وارد شده تکراری است و قبلا در سیستم ثبت شده است"); } }
        public string EnteredCustomerGroupCodeIsDuplicate { get { return GetValue("کد گروه اشخاص وارد شده تکراری است"); } }
        public string CustomerGroupCodeNotEntered { get { return GetValue("کد گروه طرف حساب وارد نشده است"); } }
        public string CustomerGroupHasAlreadyUse_DeleteImpossible { get { return GetValue("گروه طرف حساب مورد نظر قبلا استفاده شده است. امکان حذف وجود ندارد"); } }

        #endregion

        #region FundamentalInfo - PersonDefinition

        public string CustomerCodeNotEnteredCorrectly { get { return GetValue("کد طرف حساب درست وارد نشده"); } }
        /// <summary>
        /// The text limits editing a counter-party's name to the manager.
        /// </summary>
        public string ChangeCustomerNameNoAccess { get { return GetValue("ویرایش نام طرف حساب فقط برای مدیر امکان پذیر است"); } }
        public string PleaseEnterCustomerNameCorrectly { get { return GetValue("لطفا نام طرف حساب را درست وارد کنید"); } }
        public string EnterCustomerCodeCorrectly { get { return GetValue("گروه طرف حساب را درست وارد کنید"); } }
        public string EnteredCustomerCodeNotExistInCustomerGroupList { get { return GetValue("کد گروه وارد شده در لیست گروه طرف حساب وجود ندارد"); } }
        public string EnterEmailCorrectly { get { return GetValue("ایمیل را درست وارد کنید"); } }
        /// <summary>
        /// This and the next two texts report an invalid national code, national ID and postal
        /// code. Each is a single short sentence.
        /// </summary>
        public string NationalCodeInvalid { get { return GetValue("کدملی نامعتبر است"); } }
        public string NationalIdInvalid { get { return GetValue("شناسه ملی نامعتبر است"); } }
        public string PostalCodeInvalid { get { return GetValue("کدپستی نامعتبر است"); } }
        public string TafsilGroupCodeNotEnteredCorrectly { get { return GetValue("کد گروه تفصیل درست وارد نشد"); } }
        /// <summary>
        /// Six delete-blocking texts follow, one for each place a counter-party can be referenced.
        /// These are invoices, issued cheques, receive/payment turnover, the petty-cash system, the
        /// default-client setting and a user definition.
        /// </summary>
        public string CustomerCodeUsedInInvoices_DeleteImpossible { get { return GetValue("کد طرف حساب مورد نظر در فاکتورها استفاده شده است. امکان حذف وجود ندارد"); } }
        public string CustomerCodeUsedInIssuedChecks_DeleteImpossible { get { return GetValue("کد طرف حساب مورد نظر در چک های صادر شده استفاده شده است. امکان حذف وجود ندارد"); } }
        public string CustomerItCirculatesInReceivePaymentSystem_DeleteImpossible { get { return GetValue("طرف حساب مورد نظر در سیستم دریافت پرداخت گردش دارد. امکان حذف وجود ندارد"); } }
        public string CustomerUsedInFunderSystem_DeleteImpossible { get { return GetValue("طرف حساب مورد نظر در سیستم تنخواه استفاده شده است. امکان حذف وجود ندارد"); } }
        public string CustomerSetAsDefaultClient_DeleteImpossible { get { return GetValue("طرف حساب به عنوان مشتری پیش فرض تنظیم شده است. امکان حذف وجود ندارد"); } }
        public string CustomerUsedInUserDefinition_DeleteImpossible { get { return GetValue("طرف حساب مورد نظر در تعریف کاربر استفاده شده است. امکان حذف وجود ندارد"); } }
        /// <summary>
        /// Unlike most entries here, the texts of this property and the next two are bare field
        /// labels: person name, national code and mobile number. They are not full sentences.
        /// </summary>
        public string EnteredCustomerNameIsDuplicate { get { return GetValue("نام شخص"); } }
        public string EnteredNationalCodeIsDuplicate { get { return GetValue("کد ملی"); } }
        public string EnteredMobileIsDuplicate { get { return GetValue("شماره موبایل"); } }
        /// <summary>
        /// Compare EnteredNationalCodeIsDuplicate above. This one passes a complete sentence saying
        /// the national code is duplicated.
        /// </summary>
        public string NationalCodeIsDuplicate { get { return GetValue("کد ملی تکراریست"); } }
        /// <summary>
        /// The text blocks deletion because the counter-party appears as an intermediary in
        /// invoices.
        /// </summary>
        public string CantDeleteCustomerForMarketer { get { return GetValue("طرف حساب به عنوان واسطه در فاکتور ها استفاده شده است. امکان حذف وجود ندارد"); } }

        #endregion

        #region FundamentalInfo - Access Management

        /// <summary>
        /// The branch texts distinguish a branch code that was entered incorrectly from one that
        /// was not entered at all.
        /// </summary>
        public string BranchNameNotEnteredCorrectly { get { return GetValue("نام شعبه درست وارد نشده است"); } }
        public string BranchCodeNotEnteredCorrectly { get { return GetValue("کد شعبه درست وارد نشده است"); } }
        public string BranchCodeNotEntered { get { return GetValue("کد شعبه وارد نشده است"); } }
        /// <summary>
        /// Going by the literal, this text speaks of the role name not being entered, even though
        /// the property name says code.
        /// </summary>
        public string RoleCodeNotEntered { get { return GetValue("نام نقش وارد نشده"); } }
        public string RoleCodeNotValid { get { return GetValue("کد نقش نامعتبر است"); } }
        /// <summary>
        /// The text refuses deletion of a role that is assigned to a user.
        /// </summary>
        public string RoleCodeAssignedToUser_DeleteImpossible { get { return GetValue("این نقش به کاربر اختصاص داده شده امکان حذف وجود ندارد"); } }
        public string InvalidBackupPath { get { return GetValue("مسیر پشتیبان گیری نامعتبر است"); } }
        public string DuplicateGroupName { get { return GetValue("نام گروه تکراری است"); } }

        #endregion

        #region GoodsDef

        /// <summary>
        /// The literal carries a {0} composite-format item for a goods identifier. If a caller
        /// passes the returned text to string.Format, it must supply at least one argument, or
        /// FormatException is thrown; with 42, for example, the id 42 appears in the sentence.
        /// </summary>
        public string UnableToDeleteFeature { get { return GetValue("امکان حذف ویژگی برای کالا با شناسه {0} وجود ندارد"); } }

        #endregion

        #region FinancialAccounting - Documents

        /// <summary>
        /// The text says a store document cannot be edited.
        /// </summary>
        public string NotPossibleEditStoreDocument { get { return GetValue("امکان ویرایش سند فروشگاهی وجود ندارد"); } }

        #endregion

        #region Accounting - AccountingAccounts

        /// <summary>
        /// The account texts here describe a code hierarchy. A group number is a single digit, a
        /// total code is three digits starting with its group code, and a moain code is six digits
        /// starting with its total code. Under group 1, for example, 112 fits as a total and 112005
        /// as its moain, while 212 does not fit group 1.
        /// </summary>
        public string AccountNumberMustBeSingleDigit { get { return GetValue("شماره حساب باید عدد تک رقمی باشد"); } }
        public string AccountNumberNotEntered { get { return GetValue("شماره حساب وارد نشده است"); } }
        public string AccountNameNotEntered { get { return GetValue("نام حساب وارد نشده است"); } }
        public string AccountGroupCodeInvalid { get { return GetValue("کد گروه حساب نامعتبر است"); } }
        public string TotalAccountNameNotEntered { get { return GetValue("نام حساب کل وارد نشده است"); } }
        public string TotalAccountCodeNotEntered { get { return GetValue("کد کل حساب وارد نشده است"); } }
        public string TotalAccountCodeMustBeThreeDigitAndStartWithYourGroupCode { get { return GetValue("کد کل حساب وارد باید یک عدد سه رقمی باشد و با کد گروه خود شروع شود"); } }
        public string MoainCodeNotEntered { get { return GetValue("کد معین وارد نشده است"); } }
        public string MoainAccountNameNotEntered { get { return GetValue("نام حساب معین وارد نشده است"); } }
        public string MoainAccountCodeNotEntered { get { return GetValue("کد معین حساب وارد نشده است"); } }
        /// <summary>
        /// This text states the six-digit, starts-with-total rule that the example at the top of
        /// this group traces.
        /// </summary>
        public string MoainAccountCodeMustBeSixDigitAndStartWithYourToal { get { return GetValue("کد معین حساب وارد باید یک عدد شش رقمی باشد و با کد کل خود شروع شود"); } }

        #endregion

        #region Accounting - TafsilDefinition

        /// <summary>
        /// Like the currency name literal, this one contains a double space after "لطفا".
        /// </summary>
        public string PleaseEnterTafsilNameCorrectly { get { return GetValue("لطفا  نام تفصیل را درست وارد کنید"); } }
        public string TafsilIdNotEnteredCorrectly { get { return GetValue("شناسه تفصیل درست وارد نشده است"); } }
        public string PleaseEnterTafsilGroup { get { return GetValue("لطفا  گروه تفصیل را وارد کنید"); } }
        public string GroupEnteredInvalid { get { return GetValue("کد گروه وارد شده نامعتبر است"); } }
        /// <summary>
        /// The text concerns the previous detail identifier, as distinct from
        /// TafsilIdNotEnteredCorrectly just above.
        /// </summary>
        public string PreviousTafsilIDNotEnteredCorrectly { get { return GetValue("شناسه قبلی تفصیل درست وارد نشده است"); } }

        #endregion

        #region Accounting - TafsilGrid

        /// <summary>
        /// The text asks for either the detail identifier or its code.
        /// </summary>
        public string EntereTafsilIdOrCode { get { return GetValue("شناسه یا کد تفصیل را وارد نمایید"); } }
        public string TafsilIdNotRegisteredInSystem { get { return GetValue("تفصیل با شناسه مورد نظر در سیستم ثبت نشده است"); } }

        #endregion

        #region Accounting - AccountingSettingDefinition

        public string FiscalYearInvalid { get { return GetValue("سال مالی نامعتبر است"); } }
        /// <summary>
        /// The text reports an overlap: the year-month range has already been defined.
        /// </summary>
        public string YearMonthRangeAlreadyDefined { get { return GetValue("محدوده سال ماه قبلا تعریف شده است"); } }
        /// <summary>
        /// The text states the ordering rule for year-month ranges: the start must be less than or
        /// equal to the end. With start 1402/05 and end 1402/03, the rule fails.
        /// </summary>
        public string YearMonthMustBeEqualLessThanEnd { get { return GetValue("سال ماه شروع باید کوچکتر مساوی اتمام باشد"); } }

        #endregion

        #region Accounting - DescriptionDefinition

        public string FiscalYearEnteredInvalid { get { return GetValue("سال مالی وارد شده نا معتبر"); } }
        public string PleaseEnterDescription { get { return GetValue("لطفا شرح را وارد کنید"); } }
        public string DescriptionCodeIncorrect { get { return GetValue("کد شرح درست وارد نشده"); } }

        #endregion

        #region Accounting - DocumentOperational

        /// <summary>
        /// The document-operation texts follow, covering missing selection, fiscal year, requesting
        /// system, code, state, system, registration date and balance.
        /// </summary>
        public string DocumentNotSelectedForDelete { get { return GetValue("سند برای حذف انتخاب نشده است"); } }
        public string DocumentFiscalYearNotSelectedCorrectly { get { return GetValue("سال مالی سند درست انتخاب نشده است"); } }
        public string RequestingSystemInvalid { get { return GetValue("سیستم درخواست کننده نامعتبر است"); } }
        public string DocumetCodeEnteredInvalid { get { return GetValue("کد سند وارد شده نا معتبر"); } }
        public string DocumetStateEnteredInvalid { get { return GetValue("وضعیت سند وارد شده نا معتبر"); } }
        public string DocumentSystemInvalid { get { return GetValue("سیستم سند نامعتبر است"); } }
        public string DocumentStatusInvalid { get { return GetValue("سیستم سند نامعتبر است"); } }
        public string DocumentRegistrationDateInvalid { get { return GetValue("تاریخ ثبت سند نامعتبر است"); } }
        public string DocumentIsNotLevel { get { return GetValue("سند مورد نظر تراز نمی باشد"); } }
        /// <summary>
        /// The text states the double-entry rule that every accounting document must contain at
        /// least two articles.
        /// </summary>
        public string EachDoubleDocumentMustContainAtLeastTwoArtikle { get { return GetValue("هر سند حسابداری دوبل باید حداقل شامل دو آرتیکل باشد"); } }
        public string NoDocumentSelectedForConversion { get { return GetValue("سندی برای تبدیل انتخاب نشده است"); } }

        #endregion

        #region Accounting - DocumentSplitOperational

        public string NoRecordSelectedForSplit { get { return GetValue("رکوردی برای تجزیه انتخاب نشده است"); } }
        /// <summary>
        /// Split needs at least two selected rows. The text at AfterSplitDocument... separately
        /// requires the original to keep at least two articles. If a split would leave the original
        /// with one article, that second text applies.
        /// </summary>
        public string ForSplitDocumentAtLeast2RowsMustSelected { get { return GetValue("برای تجزیه سند حداقل باید 2 ردیف انتخاب شده باشد"); } }
        /// <summary>
        /// The text restricts splitting to documents of the accounting system. A final-status
        /// document cannot be changed, and selected articles must balance.
        /// </summary>
        public string OnlyDocumentsRelatedToAccountingSystemCanSplit { get { return GetValue("فقط اسناد مربوط به سیستم حسابداری قابلیت تجزیه دارند"); } }
        public string DocumentIsInFinalCondition_ChangeImpossible { get { return GetValue("این سند در وضعیت قطعی قرار دارد امکان تغییر آن وجود ندارد"); } }
        public string SelectedArtikleAreNotAligned { get { return GetValue("آرتیکل های انتخاب شده تراز نیست"); } }
        public string AfterSplitDocumentOriginalDocumentMustHaveAtLeast2Articles { get { return GetValue("پس از تجزیه سند سند اصلی حداقل باید دارای 2 آرتیکل باشد"); } }

        #endregion

        #region Accounting - DocumentCombineOperational

        public string NoDocumentSelectedToCombine { get { return GetValue("سندی برای ترکیب کردن انتخاب نشده است"); } }
        /// <summary>
        /// Combining needs at least two selected documents. The text below requires the same status
        /// and the accounting system, although the property name also mentions a date.
        /// </summary>
        public string AtLeastDocumentSelectedToCombineTheDocumentMustBe2Items { get { return GetValue("حداقل سند انتخاب شده برای ترکیب سند باید 2 مورد باشد"); } }
        public string AllDocumentsMustHaveSameStatusDateAndAccountingSystem { get { return GetValue("تمام اسناد منتخب باید دارای وضعیت یکسان و از سیستم حسابداری باشد"); } }

        #endregion

        #region Accounting - DocumentsFinalizingOperation

        /// <summary>
        /// The text reports that some documents before the entered range have not been finalized.
        /// </summary>
        public string ANumberOfDocumentsImportedBeforeRangeHaveNotBeenFinalized { get { return GetValue("تعدادی از اسناد، قبل از محدوده وارد شده، ثبت نهایی نشده اند"); } }
        /// <summary>
        /// Going by the literal, this text reports that a note-status document exists in the
        /// selected range, so final confirmation is not possible.
        /// </summary>
        public string ThereIsNoteDocumentInSelectedRange_FinalizeImpossible { get { return GetValue("در محدوده انتخاب شده سند یاداشت وجود دارد. امکان تائید نهایی اسناد وجود ندارد"); } }
        /// <summary>
        /// The text covers an empty date range in which no document is left to finalize.
        /// </summary>
        public string ThereIsNoDocumentForFinalizeInThisRangeDate { get { return GetValue("هیچ سندی در این بازه تاریخ برای ثبت نهایی وجود ندارد"); } }

        #endregion

        #region Accounting - DocumentsTransferTafsilOperations

        /// <summary>
        /// The transfer texts ask for origin and destination moain accounts. They refuse transfer
        /// when some documents are definitive or finalized, and they require matching detail-level
        /// links.
        /// </summary>
        public string PleaseSpecifyOriginMoain { get { return GetValue("لطفا معین مبدا را مشخص کنید"); } }
        public string PleaseSpecifyDestinationMoain { get { return GetValue("لطفا معین مقصد را مشخص کنید"); } }
        public string ANumberOfSelectedAccountDocumentsHaveCertainOrFinalized_TransferImpossible { get { return GetValue("تعدادی از اسناد حسابهای انتخاب شده قطعی و یا نهایی شده است امکان انتقال وجود ندارد"); } }
        public string OriginAndDestinationMoainMustHaveSimilarLinkFromTafsil { get { return GetValue("معین های مبدا و مقصد باید از سطح تفصیل ارتباط همسانی داشته باشند"); } }
        public string DocumentRegistrationDateNotEnteredCorrectly { get { return GetValue("تاریخ ثبت سند درست وارد نشده است"); } }

        #endregion

        #region Accounting - DocumentsViewOperations

        /// <summary>
        /// The three texts name the required status for bulk view operations: note, temporary and
        /// definitive.
        /// </summary>
        public string NotAllSelectedDocumentsAreInNoteStatus { get { return GetValue("همه اسناد انتخاب شده در وضعیت یادداشت قرار ندارد"); } }
        public string NotAllSelectedDocumentsAreInTemporaryStatus { get { return GetValue("همه اسناد انتخاب شده در وضعیت موقت قرار ندارد"); } }
        public string NotAllSelectedDocumentsAreInDefinitiveStatus { get { return GetValue("همه اسناد انتخاب شده در وضعیت قطعی قرار ندارد"); } }
        /// <summary>
        /// The text forbids converting documents from systems other than accounting into note
        /// status.
        /// </summary>
        public string ImpossibleConvertDocumentFromSystemsOtherThanAccountingToNote { get { return GetValue("امکان تبدیل اسناد سیستم های به غیر از سیستم حسابداری به یاداشت وجود ندارد"); } }

        #endregion

        #region Accounting - DocumentSide

        /// <summary>
        /// The text says the document does not exist in the current fiscal year.
        /// </summary>
        public string NoExistsDocumentInCurrentYear { get { return GetValue("سند در سال مالی جاری وجود ندارد"); } }

        #endregion

        #region Accounting - BankAccountsReconciliation

        /// <summary>
        /// The reconciliation texts cover a missing bank detail code, a missing bank moain code, an
        /// incorrect last balance and an incorrect start date for discrepancy checking.
        /// </summary>
        public string TafsilBankCodeNotSelected { get { return GetValue("کد تفصیل بانک انتخاب نشده است"); } }
        public string MoainBankCodeNotSelected { get { return GetValue("کد معین بانک انتخاب نشده است"); } }
        public string LastRemainedNotEnteredCorrectly { get { return GetValue("مانده حساب درست وارد نشده است"); } }
        public string StartConflictDateNotEnteredCorrectly { get { return GetValue("تاریخ شروع مغایرت گیری درست وارد نشده است"); } }

        #endregion

        #region Accounting - BankAccounts

        /// <summary>
        /// The text reports an incorrectly entered bank discrepancy code.
        /// </summary>
        public string BankConflictCodeNotEnteredCorrectly { get { return GetValue("کد مغایرت بانک درست وارد نشده است"); } }

        #endregion

        #region Accounting - BankAccountOperational

        /// <summary>
        /// The text blocks deletion of a record that has bank turnover. The next text covers an
        /// empty set to record.
        /// </summary>
        public string SelectedRecordHasBankTurnover_DeleteImpossible { get { return GetValue("رکورد انتخابی دارای ثبت گردش بانک است امکان حذف وجود ندارد"); } }
        public string ThereIsNoRecordForRecordingInformation { get { return GetValue("رکوردی برای ثبت اطلاعات وجود ندارد"); } }

        #endregion

        #region Accounting - BanksConflict

        /// <summary>
        /// This text differs from StartConflictDateNotEnteredCorrectly above by pointing to the
        /// start date in the bank definition.
        /// </summary>
        public string StartConflictDateNotEnteredCorrectlyInBankDefinition { get { return GetValue("تاریخ شروع مغایرت گیری در تعریف بانک درست وارد نشده است"); } }

        #endregion

        #region Accounting - RelationsShipDefineBeetwenMoains

        /// <summary>
        /// The text says that when creating a one-way relationship, selection must come from a
        /// single table.
        /// </summary>
        public string InsertOnewayRelationshipAtTheSameTimeATableMustBeSelected { get { return GetValue("در ایجاد رابطه یکطرفه همزمان از یک جدول باید انتخاب شود"); } }

        #endregion

        #region Accounting - ListOfDocumentsValue

        /// <summary>
        /// The four texts compare debit and credit sums. They cover the list against itself, the
        /// ledger against itself, and each cross pair. For example, a list debit of 500 against a
        /// ledger credit of 450 matches the last text.
        /// </summary>
        public string SumOfCreditorAndDebtorAmountOfListNotEqual { get { return GetValue("جمع مبلغ بدهکار و بستانکار لیست باهم برابر نیست"); } }
        public string SumOfCreditorAndDebtorAmountOfOfficeNotEqual { get { return GetValue("جمع مبلغ بدهکار و بستانکار دفتر باهم برابر نیست"); } }
        public string SumOfCreditorListAndDebtorOfficeAreNotEqual { get { return GetValue("جمع مبلغ بستانکار لیست با بدهکار دفتر برابر نمی باشد"); } }
        public string SumOfDebtorListAndCreditorOfficeAreNotEqual { get { return GetValue("جمع مبلغ بدهکار لیست با جمع بستانکار دفتر برابر نمی باشد"); } }

        #endregion

        #region Accounting - BankConflictOperational

        public string NoDocumentSelected { get { return GetValue("هیچ سندی انتخاب نشده است"); } }
        /// <summary>
        /// The text reports an invalid discrepancy-check date.
        /// </summary>
        public string ConflictDateNotValid { get { return GetValue("تاریخ مغایرت گیری معتبر نیست"); } }

        #endregion

        #region Treasury - TreasuryDocumentsOperational

        /// <summary>
        /// The treasury texts cover the cash desk or bank code, serial, selection, missing
        /// operations, date, duplicate number, fiscal-year mismatch, date range, missing details,
        /// empty rows and amount.
        /// </summary>
        public string CodeOfCashDeskOrBankNotEnteredCorrectly { get { return GetValue("کد صندوق یا بانک درست وارد نشده"); } }
        public string TreasuryDocumentSerialInvalid { get { return GetValue("سریال سند خزانه نامعتبر است"); } }
        public string NoDocumentSelectedToDelete { get { return GetValue("هیچ سندی برای حذف یا ویرایش انتخاب نشده است"); } }
        public string NoOperationalRegisteredForTreasuryDocument { get { return GetValue("برای این سند خزانه عملیاتی ثبت نشده"); } }
        public string DocumentDateInvalid { get { return GetValue("تاریخ سند نامعتبر است"); } }
        public string DocumentNumberIsDuplicate { get { return GetValue("شماره سند تکراری است"); } }
        public string DocumentFiscalYearInconsistentWithSystemFiscalYear { get { return GetValue("سال مالی سند با سال مالی سیستم مغایر می باشد"); } }
        public string DocumentDateNotInFiscalYear { get { return GetValue("تاریخ سند در محدوده سال مالی نمی باشد"); } }
        public string TreasuryDetailsNotEntered { get { return GetValue("ریز سند خزانه وارد نشده است"); } }
        public string NoRowForRegister { get { return GetValue("هیچ سطری برای ثبت وجود ندارد"); } }
        public string DocumentPriceInvalid { get { return GetValue("مبلغ سند نامعتبر"); } }
        /// <summary>
        /// The literal embeds a settings menu path separated by "-&gt;" and ends with a trailing
        /// space. Both are part of the argument GetValue receives.
        /// </summary>
        public string NoCommissionMoain { get { return GetValue("حساب معین کارمزد بانکی مشخص نشده، لطفا در قسمت تنظیمات -> دریافت و پرداخت -> حساب های پیش فرض، نسبت به ثبت آن اقدام نمایید "); } }
        /// <summary>
        /// The text reports that the tracking code or treasury receipt number is longer than the
        /// allowed length.
        /// </summary>
        public string TrsTrackingCodeNotValid { get { return GetValue("تعداد کاراکترهای وارد شده برای کد پیگیری یا شماره رسید خزانه بیش از حد مجاز است"); } }

        #endregion

        #region Treasury - TreasuryDocumentsCommonStaticMethods

        /// <summary>
        /// The text says the cash-desk guarantee moain has not been defined.
        /// </summary>
        public string NoCashDeskGauranteeMoain { get { return GetValue("معین تضمین صندوق تعریف نشده است"); } }

        #endregion

        #region Treasury - CheckbookOperational

        /// <summary>
        /// The text says the bank for the chequebook has not been defined correctly.
        /// </summary>
        public string CheckbookBankDefinedIncorrect { get { return GetValue("بانک دسته چک مربوطه درست تعریف نشده است"); } }

        #endregion

        #region Treasury - TreasuryDocumentOperations

        /// <summary>
        /// The text says no document has been selected for the operation.
        /// </summary>
        public string NoDocumentSelectedForOperation { get { return GetValue("سندی برای انجام عملیات انتخاب نشده است"); } }

        #endregion

        #region Treasury - CashDeskTransferFromCashDeskOperational

        /// <summary>
        /// The text reports a duplicate entered code. The messages below cover card readers, bank
        /// accounts, currency type and bank selection.
        /// </summary>
        public string EnteredCodeIsDuplicate { get { return GetValue("کد وارد شده تکراری می باشد"); } }
        public string EnteredCardReaderName { get { return GetValue("نام کارت خوان را وارد کنید"); } }
        public string EnterBankAccountNameCorrectly { get { return GetValue("نام حساب بانکی را درست وارد کنید"); } }
        public string EnterCurrencyTypeCorrectly { get { return GetValue("نوع ارز را درست وارد کنید"); } }
        public string PleaseSelectBankAndBranchCurrently { get { return GetValue("لطفا بانک و شعبه را درست انتخاب کنید"); } }
        public string BankCodeNotEnteredForEdit { get { return GetValue("کد بانک  برای ویرایش وارد نشده است"); } }
        public string CardReaderCodeNotEnteredForEdit { get { return GetValue("کد کارتخوان برای ویرایش وارد نشده است"); } }
        /// <summary>
        /// This passes exactly the same literal as EnterBankAccountNameCorrectly, so both
        /// properties give GetValue the same argument.
        /// </summary>
        public string EnteredBankAccountNameCorrectly { get { return GetValue("نام حساب بانکی را درست وارد کنید"); } }
        public string EnteredCardReaderNameCorrectly { get { return GetValue("نام کارتخوان را درست وارد کنید"); } }
        public string BankCodeNotEnteredCorrectly { get { return GetValue("کد بانک درست وارد نشده است"); } }

        #endregion

        #region Treasury - FunderDefinitionOperational

        /// <summary>
        /// The funder texts cover name, code, duplicate code, counter-party, moain, type name and
        /// type code.
        /// </summary>
        public string FunderNameNotEnteredCorrectly { get { return GetValue("نام تنخواه دار درست وارد نشده است"); } }
        public string FunderCodeNotEnteredCorrectly { get { return GetValue("کد تنخواه دار درست وارد نشده است"); } }
        public string FunderCodeIsDuplicate { get { return GetValue("کد تنخواه دار تکراری است"); } }
        public string FunderTarafHesabNotEnteredCorrectly { get { return GetValue("طرف حساب تنخواه درست وارد نشده است"); } }
        public string FunderMoainNotEnteredCorrectly { get { return GetValue("حساب معین تنخواه دار درست وارد نشده است"); } }
        public string FunderTypeNameNotEnteredCorrectly { get { return GetValue("نام نوع تنخواه دار درست وارد نشده است"); } }
        public string FunderTypeCodeNotEnteredCorrectly { get { return GetValue("کد نوع تنخواه دار درست وارد نشده است"); } }

        #endregion

        #region Treasury - FunderFinalClosingOperational

        /// <summary>
        /// The closing texts cover serial, accounting link, funder, date, description and
        /// chequebook name.
        /// </summary>
        public string SerialDocumentNotEnteredCorrectly { get { return GetValue("شماره سریال سند درست وارد نشده"); } }
        /// <summary>
        /// The text covers a serial that exists but has no accounting document attached.
        /// </summary>
        public string EnteredSerialDocumentNotHaveAccountDocument { get { return GetValue("سریال سند وارد شده دارای سند حسابداری نمی باشد"); } }
        public string FunderNotEnteredCorrectly { get { return GetValue("تنخواه دار درست وارد نشده است"); } }
        public string DocumentDateNotEnteredCorrectly { get { return GetValue("تاریخ سند درست وارد نشده است"); } }
        public string DocumentDescriptionNotEnteredCorrectly { get { return GetValue("شرح سند درست وارد نشده است"); } }
        public string CheckbookNameNotEnteredCorrectly { get { return GetValue("نام دسته چک درست وارد نشده است"); } }
        
        #endregion
    }
}
