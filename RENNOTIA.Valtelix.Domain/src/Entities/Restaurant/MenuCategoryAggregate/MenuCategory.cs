using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuCategoryAggregate;

/// <summary>
/// A menu category, stored in Res_MenuCategory; its products are MenuCategory_Product rows.
/// </summary>
[Table("Res_MenuCategory")]
public class MenuCategory
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public bool IsActive { get; set; }
    public string? Summary { get; set; }
    public string? PicThumbName { get; set; }
    public short OrderNo { get; set; }

    public MenuCategory()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public MenuCategory(string name, bool isActive, string? summary, string? picThumbName, short? code = null)
    {
        Name = name;
        IsActive = isActive;
        Summary = summary;
        PicThumbName = picThumbName;
        Code = code ?? 0;
    }
}
