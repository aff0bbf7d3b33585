/*
 * Carries three wage receipt amounts as long values, so only whole numbers, with no computation of
 * its own.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;

public sealed class WageReceiptActionDto
{
    public long TotalAmount { get; set; }
    public long BaseAmount { get; set; }
    public long ExtWorkAmount { get; set; }
}
