namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

/// <summary>
/// شرطی که روی آن کار می شود
/// </summary>
public enum ConditionField
{
    /// <summary>
    /// تاریخ خرید مشتری
    /// </summary>
    PurchaseDate = 1,
    /// <summary>
    /// مبلغ کل خرید
    /// </summary>
    TotalAmount = 2,
    /// <summary>
    /// تعداد خرید
    /// </summary>
    OrderCount = 3,
    /// <summary>
    /// وضعیت عضویت
    /// </summary>
    Group = 4,
    /// <summary>
    /// خود خدمت خریده شده
    /// </summary>
    Services = 5
}
