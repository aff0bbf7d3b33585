/*
 * Flattens a club group and its setting into one typed row. The setting id and every setting field
 * carry Attribute.Ignore, while the id, name and purchase bounds do not.
 */
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;

public class ClubGroupQueryDto
{
    public short Id { get; set; }

    [Attribute.Ignore]
    public short ClubGroupSettingId { get; set; }

    public string GroupName { get; set; }

    /// <summary>
    /// Amounts are decimal and quantities are int, as in ClubGroupDto.
    /// </summary>
    public decimal MinPurchase { get; set; }
    public decimal MaxPurchase { get; set; }
    public int MinPurchaseQuantity { get; set; }
    public int MaxPurchaseQuantity { get; set; }

    [Attribute.Ignore]
    public bool HasTimeLimit { get; set; }

    [Attribute.Ignore]
    public int PurchaseCount { get; set; }

    [Attribute.Ignore]
    public TimeIntervals? TimeInterval { get; set; }

    [Attribute.Ignore]
    public bool CanDowngrade { get; set; }

    [Attribute.Ignore]
    public bool IsActive { get; set; }
}
