/*
 * Computes campaign discounts for target products under a DiscountContext.
 */
using RENNOTIA.Valtelix.Application.DTOs.DiscountEnginDto;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;

namespace RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;

public interface IDiscountEnginCalculator
{
    /// <summary>
    /// Returns one calculated price entry per target in a list, without detail.
    /// </summary>
    Task<List<CalculatedTargetPriceDto>> CalculateDiscountForProducts(List<CampaignDto> campaigns, DiscountContext context, TargetsDto targetPriceDto);
    /// <summary>
    /// Same inputs as the list variant, but returns a CampaignDiscountSummary instead.
    /// </summary>
    Task<CampaignDiscountSummary> CalculateDiscountForProductsWithDetail(List<CampaignDto> campaigns, DiscountContext context, TargetsDto targetPriceDto);
}
