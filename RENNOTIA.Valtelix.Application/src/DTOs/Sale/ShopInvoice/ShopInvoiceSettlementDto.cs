/*
 * Holds one settlement row of an invoice: amount, POS, tracking data, correspondent and operation
 * and type codes with their names.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceSettlementDto
{
    public long Code { get; set; }
    public long InvoiceSerial { get; set; }
    public string? Summary { get; set; }
    public decimal Amount { get; set; }
    public long? PosCode { get; set; }
    public string? PosName { get; set; }
    public string? TrackingCode { get; set; }
    /// <summary>
    /// TrackingDate and TrackingDateLocal are set separately, so the text is not derived from the
    /// DateTime.
    /// </summary>
    public DateTime? TrackingDate { get; set; }
    public string? TrackingDateLocal { get; set; }
    public long CorrespondentCode { get; set; }
    public int TrsOperationTypeCode { get; set; }
    public string? TrsOperationTypeName { get; set; }
    public int TrsTypeCode { get; set; }
    public string? TrsTypeName { get; set; }

}
