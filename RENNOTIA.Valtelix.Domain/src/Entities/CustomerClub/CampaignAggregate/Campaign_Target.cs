using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;

/// <summary>
/// A product (or one variant of it) a campaign discount applies to, stored in Club_CampaignTarget.
/// </summary>
[Table("Club_CampaignTarget")]
public class Campaign_Target
{
    public int Id { get; set; }
    public int CampaignDiscountId { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }

    public Campaign_Target()
    {
    }

    public Campaign_Target(int campaignDiscountId, long productCode, long? productPropertyCode)
    {
        CampaignDiscountId = campaignDiscountId;
        ProductCode = productCode;
        ProductPropertyCode = productPropertyCode;
    }

    /// <summary>
    /// Ties the target to its discount once the discount's Id is known.
    /// </summary>
    public void SetParentId(int campaignDiscountId)
    {
        CampaignDiscountId = campaignDiscountId;
    }
}
