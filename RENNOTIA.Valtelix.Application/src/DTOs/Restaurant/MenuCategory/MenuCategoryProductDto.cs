/*
 * A product inside a menu category. The Menu namespace is imported only for ProductUnitDto, and
 * Units starts empty. Price is nullable here, unlike the non-null prices in the menu price DTOs.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;

public class MenuCategoryProductDto
{
    public long Code { get; set; }
    public string? Id { get; set; }
    public string Name { get; set; } = null!;
    public long? PropertyCode { get; set; }
    public string? Color { get; set; }
    public long UnitCode { get; set; }
    public decimal? Price { get; set; }
    public short CategoryCode { get; set; }
    public bool TaxInPrice { get; set; }
    public byte NatureCode { get; set; }
    public bool HasAutoOpenModifier { get; set; }
    public byte[]? PicThumb { get; set; }
    public List<ProductUnitDto> Units { get; set; } = [];
}
