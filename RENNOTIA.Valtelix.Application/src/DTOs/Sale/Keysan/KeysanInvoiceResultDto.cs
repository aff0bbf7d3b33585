/*
 * Carries one returned status entry. CommodityCode and TaxSerialNumber start as null despite their
 * non-null declarations, and UniqueId stays null when no id is supplied.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Keysan;

public class KeysanInvoiceResultDto
{
    public int Status { get; set; }
    public Guid? UniqueId { get; set; }
    public string CommodityCode { get; set; } = null!;
    public string TaxSerialNumber { get; set; } = null!;
    public string? TrackingId { get; set; }
    public string? Description { get; set; }
    public string? Title { get; set; }
}
