namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

/// <summary>
/// One line of an invoice to create or edit: the product by its Id, the unit and quantity, the
/// tracking data of the product and the line's price, discount, tax and toll per unit.
/// </summary>
public class InvoiceItemParamDto
{
    public long Index { get; set; }
    public string? ProductId { get; set; }
    public long UnitCode { get; set; }
    public decimal Qty { get; set; }
    public decimal? QtyInMainUnit { get; set; }
    public string? ProductSerialNumber { get; set; }
    public string? ProductExpireDate { get; set; }
    public string? ProductTrackingCode { get; set; }
    public string? ProductTrackingDate { get; set; }
    public decimal SumPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public string? Summary { get; set; }
}
