using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;

/// <summary>
/// A sales campaign, stored in Club_Campaign, running from StartDate StartTime to EndDate EndTime
/// ("HH:mm"). TaskCode is the user task that sends its notification. Its discounts
/// (Club_CampaignDiscount) each name their target products (Club_CampaignTarget).
/// </summary>
[Table("Club_Campaign")]
public class Campaign
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;
    public string? Description { get; set; }
    public DateTime StartDate { get; set; }
    public string? StartTime { get; set; }
    public DateTime EndDate { get; set; }
    public string? EndTime { get; set; }
    public bool IsActive { get; set; }
    public int TaskCode { get; set; }
    public List<Campaign_Discount> Discounts { get; set; } = [];

    public Campaign()
    {
    }

    /// <summary>
    /// Id is given for a stored campaign; a new one gets its Id from the insert.
    /// </summary>
    public Campaign(string name, DateTime startDate, string? startTime, DateTime endDate, string? endTime,
        string? description, bool isActive, int taskCode = 0, int Id = 0)
    {
        Name = name;
        StartDate = startDate;
        StartTime = startTime;
        EndDate = endDate;
        EndTime = endTime;
        Description = description;
        IsActive = isActive;
        TaskCode = taskCode;
        this.Id = Id;
    }

    /// <summary>
    /// Adds a discount that runs over the campaign's dates and is active when the campaign is.
    /// </summary>
    public Campaign_Discount AddDiscount(decimal minPurchaseAmount, decimal amount, bool isPercent, decimal maxAmount)
    {
        var discount = new Campaign_Discount(Id, minPurchaseAmount, amount, isPercent, maxAmount, StartDate, EndDate, IsActive);
        Discounts.Add(discount);
        return discount;
    }
}
