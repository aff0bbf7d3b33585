using System.ComponentModel;

namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

/// <summary>
/// شرطی که بکار می رود
/// </summary>
public enum ConditionOperator
{
    /// <summary>
    /// مساوی
    /// </summary>
    [Description("برابر است با")]
    Equal = 1,

    /// <summary>
    /// مخالف
    /// </summary>
    [Description("برابر نیست با")]
    NotEqual = 2,

    /// <summary>
    /// کمتر از
    /// </summary>
    [Description("کوچکتر از")]
    LessThan = 3,

    /// <summary>
    /// کمتر مساوی
    /// </summary>
    [Description("کوچکتر مساوی")]
    LessThanEqual = 4,

    /// <summary>
    /// بیشتر از
    /// </summary>
    [Description("بزرگتر از")]
    GreaterThan = 5,

    /// <summary>
    /// بیشتر مساوی
    /// </summary>
    [Description("بزرگ تر مساوی از")]
    GreaterThanEqual = 6,

    /// <summary>
    /// بین
    /// </summary>
    [Description("بین")]
    Between = 7,

    /// <summary>
    /// نباشد بین
    /// </summary>
    [Description("نباشد بین")]
    NotBetween = 8,

    /// <summary>
    /// داخل لیست
    /// </summary>
    [Description("در میان")]
    In = 9,

    /// <summary>
    /// بیرون از لیست
    /// </summary>
    [Description("در میان نبودن")]
    NotIn = 10,

    /// <summary>
    /// شامل
    /// </summary>
    [Description("شامل")]
    Like = 11,

    /// <summary>
    /// شامل نشود
    /// </summary>
    [Description("شامل نشود")]
    NotLike = 12,

    /// <summary>
    /// مقدار خالی
    /// </summary>
    [Description("خالی باشد")]
    IsNull = 13,

    /// <summary>
    /// مقدار غیر خالی
    /// </summary>
    [Description("خالی نباشد")]
    IsNotNull = 14
}
