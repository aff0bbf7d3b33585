using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;

/// <summary>
/// A discount of a campaign, stored in Club_CampaignDiscount: Amount (a percent when IsPercent)
/// off a purchase of at least MinPurchaseAmount, at most MaxAmount.
/// </summary>
[Table("Club_CampaignDiscount")]
public class Campaign_Discount
{
    public int Id { get; set; }
    public int CampaignId { get; set; }
    public decimal MinPurchaseAmount { get; set; }
    public decimal Amount { get; set; }
    public bool IsPercent { get; set; }
    public decimal MaxAmount { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool IsActive { get; set; }
    public List<Campaign_Target> Targets { get; set; } = [];

    public Campaign_Discount()
    {
    }

    public Campaign_Discount(int campaignId, decimal minPurchaseAmount, decimal amount, bool isPercent, decimal maxAmount,
        DateTime startDate, DateTime endDate, bool isActive)
    {
        CampaignId = campaignId;
        MinPurchaseAmount = minPurchaseAmount;
        Amount = amount;
        IsPercent = isPercent;
        MaxAmount = maxAmount;
        StartDate = startDate;
        EndDate = endDate;
        IsActive = isActive;
    }

    /// <summary>
    /// Ties the discount to its campaign once the campaign's Id is known.
    /// </summary>
    public void SetParentId(int campaignId)
    {
        CampaignId = campaignId;
    }

    /// <summary>
    /// Adds a product (optionally one variant of it) the discount applies to.
    /// </summary>
    public Campaign_Target AddTarget(long productCode, long? productPropertyCode)
    {
        var target = new Campaign_Target(Id, productCode, productPropertyCode);
        Targets.Add(target);
        return target;
    }
}
