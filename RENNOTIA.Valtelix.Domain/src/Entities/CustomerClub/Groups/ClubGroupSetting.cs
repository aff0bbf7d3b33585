using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

/// <summary>
/// How customers move between club groups, stored in Club_GroupSetting: with a time limit,
/// purchases are counted over PurchaseCount periods of TimeInterval; CanDowngrade lets a customer
/// fall back to a lower group.
/// </summary>
[Table("Club_GroupSetting")]
public class ClubGroupSetting
{
    public short Id { get; set; }
    public bool HasTimeLimit { get; set; }
    public int PurchaseCount { get; set; }
    public TimeIntervals? TimeInterval { get; set; }
    public bool CanDowngrade { get; set; }
    public bool IsActive { get; set; }
}
