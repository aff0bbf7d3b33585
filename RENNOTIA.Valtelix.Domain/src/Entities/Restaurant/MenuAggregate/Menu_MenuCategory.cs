using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuAggregate;

/// <summary>
/// Puts a menu category on a menu, stored in Res_Menu_MenuCategory.
/// </summary>
[Table("Res_Menu_MenuCategory")]
public class Menu_MenuCategory
{
    public short MenuCode { get; set; }
    public short CategoryCode { get; set; }

    public Menu_MenuCategory()
    {
    }

    public Menu_MenuCategory(short menuCode, short categoryCode)
    {
        MenuCode = menuCode;
        CategoryCode = categoryCode;
    }
}
