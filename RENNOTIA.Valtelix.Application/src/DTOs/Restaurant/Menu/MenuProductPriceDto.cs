/*
 * A product as priced within a menu. It holds price, discount, tax and toll figures beside the
 * Cal-prefixed amounts, along with the category and menu the product belongs to and its units.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

public class MenuProductPriceDto
{
    public long Code { get; set; }
    public long? PropertyCode { get; set; }
    public string? Id { get; set; }
    public string? Name { get; set; }
    public long UnitCode { get; set; }
    public decimal Price { get; set; }
    public decimal Fi { get; set; }
    public decimal Discount { get; set; }
    /// <summary>
    /// Flag paired with Discount. The Cal-prefixed fields sit beside the raw figures and are not
    /// computed by this class.
    /// </summary>
    public bool DiscountIsPercent { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public bool TaxInPrice { get; set; }
    public string? Color { get; set; }
    public short CategoryCode { get; set; }
    public string? CategoryName { get; set; }
    public short MenuCode { get; set; }
    public byte ProductNature { get; set; }
    public string? PicThumbName { get; set; }
    public decimal CalToll { get; set; }
    public decimal CalTax { get; set; }
    public decimal ValueAdded { get; set; }
    public decimal CalDiscount { get; set; }
    public string? ProductKey { get; set; }
    public bool HasAutoOpenModifier { get; set; }
    /// <summary>
    /// Raw image bytes, kept beside PicThumbName, which refers to an image by name.
    /// </summary>
    public byte[]? PicThumb { get; set; }
    /// <summary>
    /// Starts as an empty list, so a product with no units can be enumerated without a null check.
    /// </summary>
    public List<ProductUnitDto> Units { get; set; } = [];
}
