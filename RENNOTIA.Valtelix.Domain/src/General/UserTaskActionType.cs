using System.ComponentModel;

namespace RENNOTIA.Valtelix.Domain.Enums.General;

// ══════════════════════════════════════════════════════════════
//  نوع عملکرد
// ══════════════════════════════════════════════════════════════
public enum UserTaskActionType
{
    [Description("ارسال پیام")]
    Message = 0,
    [Description("ارسال گزارش")]
    Report = 1,
    [Description("ارسال یاداوری")]
    Notification = 2,
    [Description("چاپ اتوماتیک")]
    AutoPrint = 3
}

// ══════════════════════════════════════════════════════════════
//  نوع پیام — فقط وقتی Message باشد
// ══════════════════════════════════════════════════════════════
public enum UserTaskActionTypeMessage
{
    /// <summary>
    /// None is 6, not 0, so a default of 0 matches no message type.
    /// </summary>
    [Description("ارسال پیام ثابت")]
    None = 6,

    /// <summary>
    /// Values are not contiguous: 1 and 3 are unused, so casting other numbers yields unnamed
    /// values.
    /// </summary>
    [Description("تولد طرف حساب")]
    CorrespondentBirthDate = 2,

    [Description("تاریخ چک صادره")]
    IssuedChequeDate = 4,

    [Description("تاریخ چک وارده")]
    ReceiptChequeDate = 5,

    [Description("کمپین باشگاه مشتریان")]
    CustomerClubCampaign = 7,

    [Description("نظر سنجی باشگاه مشتریان")]
    CustomerClubSurvey = 8,

    [Description("نقطه سفارش کالا")]
    ProductOrderCountAlarm = 9,

    /// <summary>
    /// Other names the customer-club commands use for the survey and campaign types.
    /// </summary>
    CustomerClubSurveyTask = CustomerClubSurvey,
    SaleCampaign = CustomerClubCampaign,

    /// <summary>
    /// Sent through an SMS (campaign create) or an SMS template (survey create); values after
    /// the existing ones.
    /// </summary>
    sms = 10,
    SMSTemplate = 11,
}

// ══════════════════════════════════════════════════════════════
//  نوع ارسال — فقط وقتی Message + CorrespondentBirthDate باشد
// ══════════════════════════════════════════════════════════════
public enum UserTaskSendType
{
    [Description("ارسال پیامک")]
    Sms = 1,
    [Description("ارسال ایمیل")]
    Email = 2,
    /// <summary>
    /// Campaign notifications; the value after the existing ones.
    /// </summary>
    Notification = 3
}

// ══════════════════════════════════════════════════════════════
//  رویداد اجرا
// ══════════════════════════════════════════════════════════════
public enum UserTaskTriggerType
{
    /// <summary>
    /// Invoice and treasury triggers use spaced codes rather than a sequence; keep new values
    /// unique.
    /// </summary>
    Specificscheduler = 1,
    AfterLogin = 2,

    AfterPurchaseInvoice = 20,
    AfterPurchaseReturnInvoice = 130,
    AfterPreInvoice = 200,
    AfterSaleInvoice = 10,
    AfterSaleReturnInvoice = 100,
    AfterTreasuryReceipt = 700,
    AfterTreasuryPayment = 800,
    AfterReceiveCheque = 600,
    AfterIssueCheque = 500,

    /// <summary>
    /// MelroriaStandard takes 1000, above every other trigger code.
    /// </summary>
    MelroriaStandard = 1000,

    /// <summary>
    /// No trigger: 0, as None is in the condition enums below. Callers that find no matching
    /// document type keep it and run no task.
    /// </summary>
    None = 0,

    /// <summary>
    /// Other names the invoice, sale-document and campaign callers use for the triggers above.
    /// </summary>
    SaleInvoiceCreated = AfterSaleInvoice,
    SaleFactor = AfterSaleInvoice,
    SaleRecordInsert = AfterSaleInvoice,
    Out = AfterSaleInvoice,
    ReturnSaleInvoiceCreated = AfterSaleReturnInvoice,
    BackFromSaleRecordInsert = AfterSaleReturnInvoice,
    RefuseOut = AfterSaleReturnInvoice,
    BuyInvoiceCreated = AfterPurchaseInvoice,
    PurchaseFactor = AfterPurchaseInvoice,
    In = AfterPurchaseInvoice,
    ReturnBuyInvoiceCreated = AfterPurchaseReturnInvoice,
    RefuseIn = AfterPurchaseReturnInvoice,
    ProformaRecordInsert = AfterPreInvoice,
    DateBased = Specificscheduler,
    Schedule = Specificscheduler,

    /// <summary>
    /// Triggers with no number of their own elsewhere, numbered on from MelroriaStandard.
    /// SaveFactor, RecordInsert and End are the "no task" markers of the callers that use them.
    /// </summary>
    SaleFreeDocumentCreated = 1001,
    SaveFactor = 1002,
    POSFactor = 1003,
    IssuanceWarehouseDocument = 1004,
    BuildUp = 1005,
    BirthDay = 1006,
    CustomerClubSurveyTask = 1007,
    OnRestaurantShopInvoiceWasSavedOne = 1008,
    PrintRequested = 1009,
    OnGeneratingOfferPriceRequest = 1010,
    ShopInvoiceSaved = 1011,
    PersonalCashBalance = 1012,
    PersonalChequeInHandBalance = 1013,
    RecordInsert = 1014,
    RequestForProductRecordInsert = 1015,
    OfferRecordInsert = 1016,
    End = 1017,
    Inventory = 1018,
    OnAccountDocRegister = 1019,
    AfterInvoiceRegister = 1020,
    /// <summary>
    /// The other copy of the input-model query calls the invoice auto-print trigger by this name.
    /// </summary>
    AutoPrintInvoice = AfterInvoiceRegister
}

// ══════════════════════════════════════════════════════════════
//  قبل/بعد از زمان اجرا
// ══════════════════════════════════════════════════════════════
public enum UserTaskBeforeAfterType
{
    /// <summary>
    /// After is 1, so a default of 0 is neither after nor before.
    /// </summary>
    After = 1,
    Before = 2,
    /// <summary>
    /// Another name for Before (survey create).
    /// </summary>
    BEFORE = Before,
    /// <summary>
    /// At the start itself (campaign create); the value after the existing ones.
    /// </summary>
    Start = 3
}

// ══════════════════════════════════════════════════════════════
//  واحد زمان
// ══════════════════════════════════════════════════════════════
public enum UserTaskTimeType
{
    /// <summary>
    /// Same numbers as TimeIntervalForRobot: Minutes 1, Hour 2, Day 3.
    /// </summary>
    Minutes = 1,
    Hour = 2,
    Day = 3,
    /// <summary>
    /// Other names the callers use for the same units.
    /// </summary>
    Minute = Minutes,
    Hours = Hour,
    Days = Day
}

// ══════════════════════════════════════════════════════════════
//  فیلد شرط
// ══════════════════════════════════════════════════════════════
public enum UserTaskConditionFieldtype
{
    /// <summary>
    /// None at 0 lets an unset condition field default to no field.
    /// </summary>
    None = 0,
    Amount = 1,
    DateLocal = 2,
    CorrespondentName = 3,
    Summary = 4
}

// ══════════════════════════════════════════════════════════════
//  عملگر مقایسه شرط
// ══════════════════════════════════════════════════════════════
public enum UserTaskConditionOperatorType
{
    /// <summary>
    /// None at 0 means a default operator compares nothing.
    /// </summary>
    None = 0,
    GreaterThan = 1,
    LessThan = 2,
    EqualTo = 3,
    Contain = 4,
    /// <summary>
    /// Another name for EqualTo, used where conditions are checked on an event.
    /// </summary>
    Equal = EqualTo,
    /// <summary>
    /// Values after the existing ones.
    /// </summary>
    NoEqual = 5,
    GreaterThanEqual = 6
}

// ══════════════════════════════════════════════════════════════
//  عملگر منطقی شرط (If / And / Or)
// ══════════════════════════════════════════════════════════════
public enum UserTaskConditionLogicalOperatorType
{
    /// <summary>
    /// If is 0, so the default connector is If, used for the first condition.
    /// </summary>
    If = 0,
    And = 1,
    Or = 2,
    /// <summary>
    /// No connector; the value after the existing ones.
    /// </summary>
    None = 3
}

// ══════════════════════════════════════════════════════════════
//  نوع فیلد (داده)
// ══════════════════════════════════════════════════════════════
public enum UserTaskFieldType
{
    /// <summary>
    /// Same numbering as DiscountEngineFieldType; String is 0 in both.
    /// </summary>
    [Description("رشته")]
    String = 0,
    /// <summary>
    /// Another name for String, used where conditions are turned into SQL.
    /// </summary>
    [Description("رشته")]
    Text = String,
    [Description("عددی")]
    Numeric = 1,
    [Description("تاریخ")]
    Date = 2,
    [Description("بولین")]
    Boolean = 3,
    /// <summary>
    /// The local names (solar date, amount) used where conditions are checked on an event.
    /// </summary>
    [Description("تاریخ")]
    TarikhShamsi = Date,
    [Description("عددی")]
    Mablagh = Numeric
}
