namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;

/// <summary>
/// Holds editable category fields: name, active flag, summary and thumbnail name, with no code or
/// order number.
/// </summary>
public class MenuCategoryParamDto
{
    public string? Name { get; set; }
    public bool IsActive { get; set; }
    public string? Summary { get; set; }
    public string? PicThumbName { get; set; }
}
