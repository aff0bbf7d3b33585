/*
 * Describes one invoice line: product and unit references, quantity, optional discount, tax, toll
 * and total, weight and volume, and optional tracking details.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.Invoice;

public class InvoiceItemVm
{
    public long? Index { get; set; }

    public long? ProductCode { get; set; }

    public long? ProductPropertyCode { get; set; }

    public string? ProductId { get; set; }

    public long? UnitCode { get; set; }

    /// <summary>
    /// Qty is the only non-nullable number here, so it is 0 unless set.
    /// </summary>
    public decimal Qty { get; set; }

    public decimal? Discount { get; set; }

    public decimal? Tax { get; set; }

    public decimal? Toll { get; set; }

    public decimal? SumPrice { get; set; }

    public string? Summary { get; set; }

    public decimal? Weight { get; set; }

    public decimal? Volume { get; set; }

    public long? BaseCode { get; set; }

    public ProductTrackingVm? ProductTracking { get; set; }
}
