namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;

/// <summary>
/// Compact subsidiary account for lists. FullName is carried separately from Name, and the three
/// link flags drive which extra account dimensions apply.
/// </summary>
public class SubsidiaryAccountLiteDto 
{
    /// <summary>
    /// کد حساب کل
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// نام حساب کل
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// نام کامل حساب کل
    /// </summary>           

    public string FullName { get; set; }
    /// <summary>
    /// آیا لینک حساب تفصیل دارد؟
    /// </summary>
    public bool HasLinkDetail { get; set; }
    /// <summary>
    /// آیا لینک حساب مرکز هزینه دارد؟
    /// </summary>
    public bool HasLinkCostCenter { get; set; }
    /// <summary>
    /// آیا لینک حساب پروژه دارد؟
    /// </summary>
    public bool HasLinkProject { get; set; }
}
