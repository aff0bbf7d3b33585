namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// Links a category to its menu through MenuCode, with an OrderNo value and an optional thumbnail
/// name.
/// </summary>
public class MenuMenuCategoryDto
{
    public short Code { get; set; }
    public short OrderNo { get; set; }
    public string Name { get; set; } = null!;
    public string? PicThumbName { get; set; }
    public short MenuCode { get; set; }
}
