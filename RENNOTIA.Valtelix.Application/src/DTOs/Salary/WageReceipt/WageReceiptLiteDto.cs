/*
 * Short form of a wage receipt; TotalAmount is decimal here, whereas the full receipt holds it as
 * long.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;

public sealed class WageReceiptLiteDto
{
    public long Code { get; set; }

    public string PersonnelName { get; set; }

    public long PersonnelCode { get; set; }

    public long WorkshopCode { get; set; }

    public decimal TotalAmount { get; set; }

    public long WageRulingCode { get; set; }

    public int YearMonth { get; set; }
}
