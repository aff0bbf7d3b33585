namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;

/// <summary>
/// Links one subsidiary account to a detail account and a correspondent. The three HasLink flags
/// say which further account dimensions the subsidiary account accepts.
/// </summary>
public class CorrespondentSubsidiaryAccountItemDto
{
    /// <summary>
    /// کد حساب کل
    /// </summary>
    public string Code { get; set; }
    /// <summary>
    /// عنوان معین
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// کد حساب معین
    /// </summary>
    public long SubsidiaryAccountCode { get; set; }
    /// <summary>
    /// کد تفصیل
    /// </summary>
    public long DetailAccountCode { get; set; }
    /// <summary>
    /// کد طرف حساب
    /// </summary>
    public long CorrespondentCode { get; set; }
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
