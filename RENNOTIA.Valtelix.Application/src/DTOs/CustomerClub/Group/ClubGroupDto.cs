/*
 * Carries one club group: its id, the setting id it points to, its name, and minimum and maximum
 * bounds on purchase amount and purchase quantity.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;

public class ClubGroupDto
{
    public short Id { get; set; }
    public short ClubGroupSettingId { get; set; }
    public string GroupName { get; set; }
    public decimal MinPurchase { get; set; }
    public decimal MaxPurchase { get; set; }
    public int MinPurchaseQuantity { get; set; }
    public int MaxPurchaseQuantity { get; set; }
}
