using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

/// <summary>
/// A restaurant hall, stored in Res_Hall, with the menus served in it (Res_Hall_Menu) and the
/// users allowed in it (Res_LinkUserHall). Its tables are Hall_Table rows saved on their own.
/// </summary>
[Table("Res_Hall")]
public class Hall
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public bool IsActive { get; set; }
    public string? Summary { get; set; }
    public List<Hall_Menu> Menus { get; set; } = [];
    public List<Hall_User> Users { get; set; } = [];

    public Hall()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public Hall(string name, bool isActive, string? summary, short? code = null)
    {
        Name = name;
        IsActive = isActive;
        Summary = summary;
        Code = code ?? 0;
    }

    public void AddMenu(short menuCode)
    {
        Menus.Add(new Hall_Menu { HallCode = Code, MenuCode = menuCode });
    }

    public void AddUser(long userCode)
    {
        Users.Add(new Hall_User { HallCode = Code, UserCode = userCode });
    }
}
