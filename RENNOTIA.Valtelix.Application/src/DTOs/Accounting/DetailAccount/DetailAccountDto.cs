namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;

/// <summary>
/// Detail account with its currency and the number of decimal places for that currency.
/// </summary>
public sealed class DetailAccountDto
{
    /// <summary>
    /// شماره حاب تفصیل
    /// </summary>
    public long Id { get; set; }
    /// <summary>
    /// شناسه یکتا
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
    /// شناسه یکتای ارز حساب تفصیل
    /// </summary>
    public long CurrencyTypeCode { get; set; }
    /// <summary>
    /// نام ارز حساب تفصیل
    /// </summary>
    public string CurrencyTypeName { get; set; }
    /// <summary>
    /// تعداد رقم اعشار ارز حساب تفصیل
    /// </summary>
    public int CurrencyTypeDecimalCount { get; set; }
    /// <summary>
    /// شناسه یکتای گروه تفصیل
    /// </summary>
    public long GroupCode { get; set; }
    /// <summary>
    /// نام گروه حساب تفصیل
    /// </summary>
    public string GroupName { get; set; }
    /// <summary>
    /// حداکثر مانده حساب تفصیل-بدهکار
    /// </summary>
    public decimal? MaxDebit { get; set; }
}
