/*
 * Answers asynchronously whether a DiscountContext satisfies a set of discount-engine conditions.
 */
using RENNOTIA.Valtelix.Domain.Entities.DiscountEngine;
using RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;

namespace RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;

public interface IDiscountEngineCore
{
    Task<bool> IsEligible(IEnumerable<DiscountEngineCondition> conditions, DiscountContext context);
}
