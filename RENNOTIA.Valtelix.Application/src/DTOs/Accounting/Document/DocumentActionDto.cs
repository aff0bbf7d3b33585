namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

/// <summary>
/// Debit and credit totals of a voucher. A balanced voucher has equal sums.
/// </summary>
public sealed class DocumentActionDto
{
    /// <summary>
    /// مجموع گردش بدهکار
    /// </summary>
    public decimal SumDebit { get; set; }
    /// <summary>
    /// مجموع گردش بستانکار
    /// </summary>
    public decimal SumCredit { get; set; }
}
