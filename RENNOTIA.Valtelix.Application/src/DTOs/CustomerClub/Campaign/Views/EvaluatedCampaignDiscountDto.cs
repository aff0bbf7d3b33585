/*
 * Reports whether a campaign discount applies, its amount as a whole number and an optional
 * message.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign.Views;

public class EvaluatedCampaignDiscountDto
{
    public bool HasDiscount { get; set; }
    public long DiscountAmount { get; set; }
    public string? Message { get; set; }
}
