using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

/// <summary>
/// A user allowed in a hall, stored in Res_LinkUserHall.
/// </summary>
[Table("Res_LinkUserHall")]
public class Hall_User
{
    public short HallCode { get; set; }
    public long UserCode { get; set; }
}
