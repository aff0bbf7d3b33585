/*
 * Input for one line of a shop invoice: product identity, unit, quantity, amounts, tracking
 * details and, when updating, the existing line's codes. Its name matches the PosCashDesk class,
 * but this one does not inherit from a warehouse item.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceItemParamDto
{
    /// <summary>
    /// Index is a long on the line itself, apart from the product and unit codes.
    /// </summary>
    public long Index { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    /// <summary>
    /// ProductId starts as null despite its non-null declaration.
    /// </summary>
    public string ProductId { get; set; } = null!;
    public long UnitCode { get; set; }
    public decimal Qty { get; set; }
    public decimal SumPrice { get; set; }
    public decimal Discount { get; set; }
    /// <summary>
    /// مالیات
    /// </summary>
    public decimal Tax { get; set; }
    /// <summary>
    /// عوارض
    /// </summary>
    public decimal Toll { get; set; }

    /// <summary>
    /// Serial, expiry and tracking dates are strings here, not DateTime, so their format is
    /// whatever the caller sends.
    /// </summary>
    public string? ProductSerialNumber { get; set; }
    public string? ProductExpireDate { get; set; }
    public string? ProductTrackingCode { get; set; }
    public string? ProductTrackingDate { get; set; }
    /// <summary>
    /// Only for update mode
    /// </summary>
    public long? BaseCode { get; set; }
    /// <summary>
    /// Only for update mode
    /// </summary>
    public long? Code { get; set; }
}
