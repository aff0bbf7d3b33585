/*
 * Flattens one menu product and its category's code, name and thumbnail name into a single row.
 * The row also carries the product's tax, unit and nature fields and its price list type code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

public class MenuProductDto
{
    public short Code { get; set; }
    public short CategoryCode { get; set; }
    public string? CategoryName { get; set; }
    public string? CategoryPicThumbName { get; set; }
    public long ProductCode { get; set; }
    public string ProductName { get; set; } = null!;
    public string ProductColor { get; set; } = null!;
    public string ProductId { get; set; } = null!;
    public bool ProductTaxInPrice { get; set; }
    public long ProductUnitCode { get; set; }
    public byte ProductNatureCode { get; set; }
    public string? ProductSummary { get; set; }
    /// <summary>
    /// The product image travels as raw bytes, while the category image is referenced only by name.
    /// </summary>
    public byte[]? ProductPicThumb { get; set; }
    public short PriceListTypeCode { get; set; }
}
