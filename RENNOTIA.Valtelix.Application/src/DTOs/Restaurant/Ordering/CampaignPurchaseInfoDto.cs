/*
 * Carries purchase totals for one club group and can flatten them into a dictionary keyed by
 * property name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class CampaignPurchaseInfoDto
{
    public DateTime PurchaseDate { get; set; }
    public long TotalAmount { get; set; }
    public long PurchaseCount { get; set; }
    public int ClubGroupId { get; set; }
    /// <summary>
    /// Builds a new dictionary on each call with the values boxed. For example, TotalAmount 5000
    /// becomes the key "TotalAmount" mapped to 5000L.
    /// </summary>
    public Dictionary<string, object> ToDictionary()
    {
        return new Dictionary<string, object>
        {
            { "PurchaseDate", PurchaseDate },
            { "TotalAmount", TotalAmount },
            { "PurchaseCount", PurchaseCount },
            { "ClubGroupId", ClubGroupId }
        };
    }
}
