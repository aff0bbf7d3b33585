using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;

/// <summary>
/// Compact detail account with its level and group.
/// </summary>
public class DetailAccountLiteDto 
{
    /// <summary>
    /// شماره حساب تفصیل
    /// </summary>
    public long Id { get; set; }
    /// <summary>
    /// شناسه حساب تفصیل
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// نام حساب تفصیل
    /// </summary>
    public string? Name { get; set; }
    /// <summary>
    /// سطح تفصیل
    /// </summary>
    public DetailAccountLevel Level { get; set; }
    /// <summary>
    /// گروه تفصیل
    /// </summary>     
    public long GroupCode { get; set; }
}
