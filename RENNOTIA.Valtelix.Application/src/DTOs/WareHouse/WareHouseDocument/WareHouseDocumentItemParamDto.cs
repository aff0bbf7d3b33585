/*
 * Input line of a warehouse document. The product is given through ProductId or ProductCode, both
 * nullable, with an optional property code. Qty is stated in UnitCode, and QtyInMainUnit may be
 * left null. Tracking, tracking date, expiry and serial values are all optional strings.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;

public class WareHouseDocumentItemParamDto
{
    public int Index { get; set; }

    public string? ProductId { get; set; }
    public long? ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }

    public long UnitCode { get; set; }
    public decimal Qty { get; set; }
    public decimal? QtyInMainUnit { get; set; }

    public string? Summary { get; set; }
    public long? BaseArticleCode { get; set; }


    public string? ProductTrackingCode { get; set; }
    public string? ProductTrackingDate { get; set; }
    public string? ProductExpireDate { get; set; }
    public string? ProductSerialNumber { get; set; }

    public decimal SumPrice { get; set; }        // جمع مبالغ سطور سند
}
