namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;

/// <summary>
/// A category summary that lacks the thumbnail name and product list carried by MenuCategoryDto.
/// Name starts as null despite its type.
/// </summary>
public class MenuCategoryHeaderDto
{
    public short Code { get; set; }
    public short OrderNo { get; set; }
    public string Name { get; set; } = null!;
    public bool IsActive { get; set; }
    public string? Summary { get; set; }
}
