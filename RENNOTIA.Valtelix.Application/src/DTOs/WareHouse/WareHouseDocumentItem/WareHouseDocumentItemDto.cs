/*
 * Read model of one warehouse document line. It covers the line's index and code, and the product
 * with optional serial, tax, toll, expiry and tracking values. It also covers the unit with its
 * name, decimal count and ratio, and the amounts: price, computed price, sum, tax, toll, value
 * added, discount and net. Three quantities follow, then optional weight and volume, a summary and
 * an optional base code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;

/// <summary>
/// این مدل برای نماش آسان در تب سند برگشتی استفاده میشود
/// </summary>
public class WareHouseDocumentItemDto
{

    public long Index { get; set; }
    public long Code { get; set; }

    public long ProductCode { get; set; }
    public string? ProductId { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string? ProductName { get; set; }
    public string? ProductSerialNumber { get; set; }
    public decimal? ProductTax { get; set; }
    public decimal? ProductToll { get; set; }
    public string? ExpireDate { get; set; }
    public string? TrackingCode { get; set; }
    public string? TrackingDate { get; set; }

    public long UnitCode { get; set; }
    public string? UnitName { get; set; }
    /// <summary>
    /// UnitDecimalCount is a short here, while UnitDto.DecimalCount is an int.
    /// </summary>
    public short UnitDecimalCount { get; set; }
    public decimal UnitRatio { get; set; }

    public decimal Price { get; set; }
    public decimal MainPrice { get; set; }        // فی محاسبه شده
    public decimal SumPrice { get; set; }        // جمع مبالغ سطور سند
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public decimal ValueAdded { get; set; }
    public decimal Discount { get; set; }
    public decimal NetPrice { get; set; }         // خالص فاکتور


    public decimal Qty { get; set; }
    public decimal QtyInMainUnit { get; set; }
    public decimal QtyRemain { get; set; }


    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }

    public string? Summary { get; set; }
    public long? BaseCode { get; set; }
}
