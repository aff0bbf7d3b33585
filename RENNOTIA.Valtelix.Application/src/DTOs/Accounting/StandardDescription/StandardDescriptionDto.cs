namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;

public sealed class StandardDescriptionDto
{
    /// <summary>
    /// شناسه یکتا
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// شماره حساب معین
    /// </summary>

    public long SubsidiaryAccountCode { get; set; }
    /// <summary>
    /// نام حاسب معین
    /// </summary>
    public string SubsidiaryAccountName { get; set; }
    /// <summary>
    /// شرح
    /// </summary>
    public string Summary { get; set; }
}
