using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

/// <summary>
/// A customer club group, stored in Club_Group under one group setting: customers whose purchases
/// fall between the minimum and maximum amount and quantity belong to it.
/// </summary>
[Table("Club_Group")]
public class ClubGroup
{
    public int Id { get; set; }
    public short ClubGroupSettingId { get; set; }
    public string GroupName { get; set; } = null!;
    public decimal MinPurchase { get; set; }
    public decimal MaxPurchase { get; set; }
    public int MinPurchaseQuantity { get; set; }
    public int MaxPurchaseQuantity { get; set; }
}
