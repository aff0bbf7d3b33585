namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;

/// <summary>
/// Available amount of a subsidiary account, together with the date of its latest state.
/// </summary>
public class SubsidiaryAccountLastTransactionDto
{
    /// <summary>
    /// مبلغ دردسترس
    /// </summary>
    public decimal Amount { get; set; }
    /// <summary>
    /// تاریخ آخرین وضعیت
    /// </summary>
    public DateTime Date { get; set; }
}
