namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;


/// <summary>
/// Detail account with its balance and optional limits. A null limit means that no value is set.
/// </summary>
public sealed class DetailAccountCreditDto
{
    /// <summary>
    /// شناسه حساب تفصیل
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// عنوان حساب تفصیل
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// شماره حساب تفصیل
    /// </summary>
    public string Id { get; set; }  
    /// <summary>
    /// مانده
    /// </summary>
    public decimal Balance { get; set; }
    /// <summary>
    /// حداکثر مانده بدهکار مجاز
    /// </summary>
    public decimal? MaxCredit { get; set; }
    /// <summary>
    /// حداکثر مانده بستانکار مجاز
    /// </summary>
    public decimal? MaxDebit { get; set; }
}
