namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
/// <summary>
/// Detail account list item with its group and currency.
/// </summary>
public class DetailAccountItemDto
{
    /// <summary>
    /// شماره حساب تفصیل
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// نام حساب تفصیل
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// نام لاتین حساب تفصیل
    /// </summary>
    public string LatinName { get; set; }
    /// <summary>
    /// شماره حساب تفصیل
    /// </summary>
    public long Id { get; set; }
    /// <summary>
    /// شناسه یکتای گروه تفصیل
    /// </summary>
    public long GroupCode { get; set; }
    /// <summary>
    /// نام گروه حساب تفصیل
    /// </summary>
    public string GroupName { get; set; }
    /// <summary>
    /// شناسه یکتای ارز حساب تفصیل
    /// </summary>
    public long CurrencyTypeCode { get; set; }
    /// <summary>
    /// نام ارز حساب تفصیل
    /// </summary>
    public string CurrencyTypeName { get; set; }
}
