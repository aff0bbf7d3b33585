using System.ComponentModel;

namespace RENNOTIA.Valtelix.Application.Enums;

/// <summary>
/// Filter operators; the Description text is the Persian label shown to users.
/// </summary>
public enum ConditionOperatorDto
{
    /// <summary>
    /// برابر
    /// </summary>
    [Description("برابر است با")]
    Equal = 1,

    /// <summary>
    /// مخالف
    /// </summary>
    [Description("برابر نیست با")]
    NotEqual = 2,

    /// <summary>
    /// کوچکتر
    /// </summary>
    [Description("کوچکتر از")]
    LessThan = 3,

    /// <summary>
    /// کوچکتر مساوی
    /// </summary>
    [Description("کوچکتر مساوی")]
    LessThanEqual = 4,

    /// <summary>
    /// بزرگتر
    /// </summary>
    [Description("بزرگتر از")]
    GreaterThan = 5,

    /// <summary>
    /// بزرگتر مساوی
    /// </summary>
    [Description("بزرگ تر مساوی از")]
    GreaterThanEqual = 6,

    /// <summary>
    /// بین
    /// </summary>
    [Description("بین")]
    Between = 7,

    /// <summary>
    /// بین نباشد
    /// </summary>
    [Description("نباشد بین")]
    NotBetween = 8,

    /// <summary>
    /// در میان
    /// </summary>
    [Description("در میان")]
    In = 9,

    /// <summary>
    /// در میان نبودن
    /// </summary>
    [Description("در میان نبودن")]
    NotIn = 10,

    /// <summary>
    /// شبیه
    /// </summary>
    [Description("شامل")]
    Like = 11,

    /// <summary>
    /// مخالف شبیه
    /// </summary>
    [Description("شامل نشود")]
    NotLike = 12,
    
    /// <summary>
    /// IsNull and IsNotNull take no operand value.
    /// </summary>
    [Description("خالی باشد")]
    IsNull = 13,
    
    [Description("خالی نباشد")]
    IsNotNull= 14
}
