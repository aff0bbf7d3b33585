namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;

/// <summary>
/// Lightweight subsidiary account with its link flags. This shape adds a bank account link that the
/// other item shapes do not have.
/// </summary>
public sealed class SubsidiaryAccountItemDto
{
    /// <summary>
    /// شناسه یکتا
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// عنوان حساب معین
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// وضعیت فعال بودن پیوند به حساب تفصیل
    /// </summary>
    public bool HasLinkDetail { get; set; }
    /// <summary>
    /// وضعیت فعال بودن پیوند به حساب مرکز هزینه
    /// </summary>
    public bool HasLinkCostCenter { get; set; }
    /// <summary>
    /// وضعیت فعال بودن پیوند به حساب پروژه
    /// </summary>
    public bool HasLinkProject { get; set; }
    /// <summary>
    /// وضعیت فعال بودن پیوند به حساب بانکی
    /// </summary>
    public bool HasBankAccountLink { get; set; }
    /// <summary>
    /// Optional secondary name, kept alongside Name. It may be null.
    /// </summary>
    public string? SubsidiaryAccountName { get; set; }
}
