/*
 * Has the same members, types and initializers as KeysanInvoiceResultDto, so the two can be copied
 * member for member. Non-null strings start as null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Keysan;

public class TaxaInvoiceResultDto
{
    public int Status { get; set; }
    public Guid? UniqueId { get; set; }
    public string CommodityCode { get; set; } = null!;
    public string TaxSerialNumber { get; set; } = null!;
    public string? TrackingId { get; set; }
    public string? Description { get; set; }
    public string? Title { get; set; }
}
