/*
 * A compact product price row for menu display. It carries category fields, price and CalPrice,
 * discount, tax and toll values, an auto-open modifier flag and a RowNo.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// Base type of MenuProductPriceLiteDigitalDto, so any field added here also appears in digital
/// menu rows.
/// </summary>
public class MenuProductPriceLiteDto
{
    public string? Name { get; set; }
    public long Code { get; set; }
    public byte[]? PicThumb { get; set; }
    public string? Summary { get; set; }
    public short CategoryCode { get; set; }
    public string? CategoryName { get; set; }
    public string? CategoryPicThumbName { get; set; }
    public decimal Discount { get; set; }
    public bool DiscountIsPercent { get; set; }
    public decimal CalDiscount { get; set; }
    public decimal Price { get; set; }
    public decimal CalPrice { get; set; }
    public bool TaxInPrice { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public bool AutoOpenModifierModal { get; set; }
    public int RowNo { get; set; }
}
