/*
 * Input shapes for waiting-list items: each item names a product, an optional property, a unit and
 * a serial, holds nullable amounts, and lists modifiers identified by a short code and an optional
 * price.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;

public class WaitingListItemParamDto {
    /// <summary>
    /// ProductCode and UnitCode are non-nullable here, unlike on WaitingListitemDto, so an omitted
    /// value arrives as zero.
    /// </summary>
    public long                               ProductCode         { get; set; }
    public long?                              ProductPropertyCode { get; set; }
    public string                             ProductId           { get; set; }
    public long                               UnitCode            { get; set; }
    public decimal?                           Qty                 { get; set; }
    public string                             ProductSerialNumber { get; set; }
    public decimal?                           SumPrice            { get; set; }
    public decimal?                           Discount            { get; set; }
    public decimal?                           Tax                 { get; set; }
    public decimal?                           Toll                { get; set; }
    public IEnumerable<WaitingListItemModifierParamDto> Modifiers { get; set; }
}

public class WaitingListItemModifierParamDto {
    public short   Code  { get; set; }
    public decimal? Price { get; set; }
}
