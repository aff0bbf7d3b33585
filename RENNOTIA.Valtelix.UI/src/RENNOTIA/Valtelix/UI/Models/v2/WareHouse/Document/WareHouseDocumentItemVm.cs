/*
 * Describes one warehouse document line: optional index, product code, property code and string
 * product id, unit, decimal quantity, optional total price, summary and base code, plus a
 * ProductTrackingVm from the sale invoice models.
 */
using RENNOTIA.Valtelix.UI.Models.v2.Sale.Invoice;

namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.Document;

public class WareHouseDocumentItemVm
{
    public long? Index { get; set; }
    public long? ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string ProductId { get; set; }
    public long? UnitCode { get; set; }
    /// <summary>
    /// Qty is the only non-nullable value on the line, so it reads 0 if omitted.
    /// </summary>
    public decimal Qty { get; set; }
    public decimal? SumPrice { get; set; }
    public string Summary { get; set; }
    public long? BaseCode { get; set; }

    public ProductTrackingVm ProductTracking { get; set; }
}
