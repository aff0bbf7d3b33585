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
}

// ══════════════════════════════════════════════════════════════
//  نوع ارسال — فقط وقتی Message + CorrespondentBirthDate باشد
// ══════════════════════════════════════════════════════════════
public enum UserTaskSendType
{
    [Description("ارسال پیامک")]
    Sms = 1,
    [Description("ارسال ایمیل")]
    Email = 2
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
    MelroriaStandard = 1000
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
    Before = 2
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
    Day = 3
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
    Contain = 4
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
    Or = 2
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
    Boolean = 3
}
