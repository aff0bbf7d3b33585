/*
 * Compact cash desk row for lists; here the cash subsidiary code is a string.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;

public class CashDeskItemDto
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string? CashSubsidiaryAccountCode { get; set; }
    public int? TypeCode { get; set; }
    public long? CurrencyCode { get; set; }
}
