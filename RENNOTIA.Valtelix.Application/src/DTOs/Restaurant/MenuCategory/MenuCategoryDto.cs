/*
 * A full category record with its order number, active flag, thumbnail name and product list.
 * Products has no default, so it may be null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;

public class MenuCategoryDto
{
    public short Code { get; set; }
    public short OrderNo { get; set; }
    public string Name { get; set; } = null!;
    public bool IsActive { get; set; }
    public string? Summary { get; set; }
    public string? PicThumbName { get; set; }
    public IEnumerable<MenuCategoryProductDto>? Products { get; set; }
}
