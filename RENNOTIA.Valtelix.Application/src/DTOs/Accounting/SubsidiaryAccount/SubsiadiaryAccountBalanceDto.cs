namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;

/// <summary>
/// Balance of one subsidiary account as seen at a specific document row, given by
/// DocumentItemIndex.
/// </summary>
public sealed class SubsiadiaryAccountBalanceDto
{
    /// <summary>
    /// کد حساب معین
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// نام حساب معین
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// نوع سند 
    /// </summary>
    public byte AccountBalanceType { get; set; }
    /// <summary>
    /// مانده
    /// </summary>
    public decimal Balance { get; set; }
    /// <summary>
    /// شماره ردیف سند
    /// </summary>
    public long DocumentItemIndex { get; set; }
}
