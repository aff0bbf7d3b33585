using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

/// <summary>
/// A menu served in a hall, stored in Res_Hall_Menu.
/// </summary>
[Table("Res_Hall_Menu")]
public class Hall_Menu
{
    public short HallCode { get; set; }
    public short MenuCode { get; set; }
}
