/*
 * Works out per-product discounts for an order from a list of campaigns. Each campaign's
 * conditions are converted to domain condition entities and sent to the injected condition
 * evaluator. Each discount of a passing campaign is then checked against the purchase amount and
 * order date, and matched against the order's priced products. The resulting amounts are reduced
 * to the largest one per product code. The plain method returns only those winners; the detailed
 * variant also records, per campaign, whether it passed, the messages explaining why not, and
 * every candidate discount.
 */
using Mapster;
using RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.DTOs.DiscountEnginDto;
using RENNOTIA.Valtelix.Domain.Enums.DiscountEngin;
using RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.DiscountEngin
{
    public class DiscountEnginCalculator : IDiscountEnginCalculator
    {
        /// <summary>
        /// Injected evaluator that decides campaign-level conditions; it is the only asynchronous
        /// dependency.
        /// </summary>
        IConditionEvaluator _conditionEvaluator;
        public DiscountEnginCalculator(IConditionEvaluator conditionEvaluator)
        {
            _conditionEvaluator = conditionEvaluator;
        }
        /// <summary>
        /// Returns one entry per product code, holding the highest discount any applicable campaign
        /// discount gives it.
        /// </summary>
        public async Task<List<CalculatedTargetPriceDto>> CalculateDiscountForProducts(List<CampaignDto> campaigns, DiscountContext context, TargetsDto targets)
        {
            var result = new List<CalculatedTargetPriceDto>();
            foreach (var campaign in campaigns)
            {
                if (await IsCampaignPassed(campaign, context))
                {
                    foreach (var d in campaign.Discounts)
                    {
                        if (IsDiscountApplicable(d, context, targets.OrderDate))
                        {
                            foreach (var t in GetApplicableProducts(d, targets).ToList())
                            {
                                result.Add(new CalculatedTargetPriceDto
                                {
                                    ProductCode = t.ProductCode,
                                    PropertyProductCode = t.PropertyProductCode,
                                    DiscountAmount = CalculateDiscount(d.IsPercent, d.Amount, d.MaxAmount, t.Price)
                                });
                            }
                        }
                    }
                }
            }
            // Grouping is by ProductCode alone, so product variants that differ only in
            // PropertyProductCode compete for a single slot. OrderByDescending is stable, so on
            // equal amounts the entry added first wins.
            return result
                .GroupBy(x => x.ProductCode)
                .Select(g => g.OrderByDescending(x => x.DiscountAmount).First())
                .ToList();
        }

        /// <summary>
        /// Unlike the plain method, a result is recorded for every campaign, including failing
        /// ones, so callers can show why a campaign did not apply.
        /// </summary>
        public async Task<CampaignDiscountSummary> CalculateDiscountForProductsWithDetail(List<CampaignDto> campaigns, DiscountContext context, TargetsDto targets)
        {
            var summary = new CampaignDiscountSummary();
            foreach (var campaign in campaigns)
            {
                var campaignResult = new CampaignDiscountEvaluationResult
                {
                    CampaignId = campaign.Id,
                    CampaignName = campaign.Name,
                    IsPassed = false
                };
                // The result is added before evaluation, so a campaign still appears in the
                // summary with IsPassed false and its messages when it fails.
                summary.CampaignResults.Add(campaignResult);

                var evalCampaignResult = await IsCampaignPassedWithDetail(campaign, context);
                campaignResult.IsPassed = evalCampaignResult.IsPassed;
                campaignResult.ResultMessage.AddRange(evalCampaignResult.Messages);
                if (evalCampaignResult.IsPassed)
                {
                    var discountList = new List<CalculatedTargetPriceDto>();
                    foreach (var d in campaign.Discounts)
                    {
                        var evalCampaignDiscountResult = IsDiscountApplicableWithDetail(d, context, targets.OrderDate);
                        // Each discount overwrites IsPassed, so after the loop it holds the
                        // outcome of the last discount examined. A campaign with no discounts
                        // keeps the campaign-level outcome.
                        campaignResult.IsPassed = evalCampaignDiscountResult.IsPassed;
                        if (!evalCampaignDiscountResult.IsPassed)
                        {
                            campaignResult.ResultMessage.AddRange(evalCampaignDiscountResult.Messages);
                            continue;
                        }
                        List<TargetsPriceDto> offerProduct = GetApplicableProducts(d, targets).ToList();
                        // The empty check only matters when the discount names explicit targets.
                        // With no targets, every priced product is returned.
                        if (!offerProduct.Any())
                        {
                            campaignResult.IsPassed = false;
                            campaignResult.ResultMessage.Add("هیچ یک از محصولات انتخابی در لیست محصولات کمپین نیست ");
                            continue;
                        }
                        foreach (var t in offerProduct)
                        {
                            long discountAmount = CalculateDiscount(d.IsPercent, d.Amount, d.MaxAmount, t.Price);
                            discountList.Add(new CalculatedTargetPriceDto
                            {
                                ProductCode = t.ProductCode,
                                PropertyProductCode = t.PropertyProductCode,
                                Price = t.Price,
                                DiscountAmount = discountAmount
                            });
                        }
                    }
                    campaignResult.DiscountTargets.AddRange(discountList);
                }
            }
            // Takes the same per-product-code maximum as the plain method, but across the
            // candidates stored on all campaign results.
            var allDiscounts = summary.CampaignResults
            .SelectMany(c => c.DiscountTargets)
            .GroupBy(d => d.ProductCode)
            .Select(g => g.OrderByDescending(d => d.DiscountAmount).First())
            .ToList();

            if (allDiscounts.Any())
            {
                summary.BestDiscounts.AddRange(allDiscounts);
            }
            return summary;
        }

        /// <summary>
        /// A fixed amount is truncated to whole units. A percentage is rounded half away from zero
        /// and capped by maxAmount only when maxAmount is positive. Example: price 250000 at 10%
        /// gives 25000, and maxAmount 20000 lowers that to 20000. A zero or negative price is
        /// returned unchanged.
        /// </summary>
        private static long CalculateDiscount(bool isPercent, decimal discountAmount, decimal maxAmount, long price)
        {
            if (price <= 0)
                return price;
            long discount = 0;
            if (isPercent)
            {
                var calculatedAmount = Math.Round((price * discountAmount) / 100.0m, 0, MidpointRounding.AwayFromZero);
                if (maxAmount > 0 && calculatedAmount > maxAmount)
                    calculatedAmount = maxAmount;
                discount = (long)calculatedAmount;
            }
            else
            {
                discount = (long)discountAmount;
            }
            // A discount that would bring the price to zero or below is limited to the full price.
            // For example, a fixed 8000 on a price of 5000 returns 5000.
            if (price - discount <= 0)
                return price;
            return discount;
        }

        private async Task<bool> IsCampaignPassed(CampaignDto campaign, DiscountContext context)
        {
            // Adapt converts each DTO enum to its domain counterpart. Every condition carries the
            // campaign's TaskCode rather than a value of its own.
            var res = campaign.Conditions.Select(x => new Domain.Entities.DiscountEngine.DiscountEngineCondition()
            {
                FieldName = x.FieldName,
                FieldType = x.FieldType.Adapt<DiscountEngineFieldType>(),
                LogicalOperator = x.LogicalOperator.Adapt<DiscountEngineLogicalOperator>(),
                OperandValue1 = x.OperandValue1,
                OperandValue2 = x.OperandValue2,
                Operator = x.Operator.Adapt<DiscountEngineConditionOperator>(),
                TaskCode = campaign.TaskCode,
            }).ToList();
            return await _conditionEvaluator.Evaluate(res, context);
        }

        private async Task<RENNOTIA.Valtelix.Application.DTOs.DiscountEnginDto.ConditionEvaluationResult> IsCampaignPassedWithDetail(
            CampaignDto campaign, DiscountContext context)
        {
            var res = campaign.Conditions.Select(x => new Domain.Entities.DiscountEngine.DiscountEngineCondition()
            {
                FieldName = x.FieldName,
                FieldType = x.FieldType.Adapt<DiscountEngineFieldType>(),
                LogicalOperator = x.LogicalOperator.Adapt<DiscountEngineLogicalOperator>(),
                OperandValue1 = x.OperandValue1,
                OperandValue2 = x.OperandValue2,
                Operator = x.Operator.Adapt<DiscountEngineConditionOperator>(),
                TaskCode = campaign.TaskCode,
            }).ToList();

            // Builds the same condition list as IsCampaignPassed but asks for a detailed result
            // with messages instead of a bare boolean.
            return await _conditionEvaluator.EvaluateWithDetails(res, context, true);
        }

        /// <summary>
        /// A MinPurchaseAmount of 0 means no minimum. The date window compares date parts only and
        /// includes both ends, so an order at 08:00 on the start date passes even if StartDate
        /// carries a later time.
        /// </summary>
        private static bool IsDiscountApplicable(CampaignDiscountDto discount, DiscountContext context, DateTime orderDate)
        {
            var minPurchaseCheck = discount.MinPurchaseAmount == 0 || context.CustomerPurchaseAmount >= discount.MinPurchaseAmount;
            var dateCheck = orderDate.Date >= discount.StartDate.Date && orderDate.Date <= discount.EndDate.Date;
            return minPurchaseCheck && dateCheck;
        }
        private static ConditionEvaluationResult IsDiscountApplicableWithDetail(CampaignDiscountDto discount,
                                                                      DiscountContext context,
                                                                      DateTime orderDate)
        {
            var result = new ConditionEvaluationResult();

            // Both checks are computed before either message is added, so a discount that fails
            // both rules reports two messages.
            var minPurchaseCheck = discount.MinPurchaseAmount == 0 || context.CustomerPurchaseAmount >= discount.MinPurchaseAmount;
            var dateCheck = orderDate.Date >= discount.StartDate.Date && orderDate.Date <= discount.EndDate.Date;

            if (!minPurchaseCheck)
            {
                result.Messages.Add($"مقدار خرید مشتری {context.CustomerPurchaseAmount} است در حالیکه کمترین مقدار خرید باید {discount.MinPurchaseAmount} باشد");
            }

            if (!dateCheck)
            {
                // Dates in the message are formatted with GetSystemDate from the Utils namespace.
                result.Messages.Add($" تاریخ کمپین بین {discount.StartDate.Date.GetSystemDate()} و {discount.EndDate.Date.GetSystemDate()} می باشد اما تاریخ خرید مشتری {orderDate.Date.GetSystemDate()}  است که خارج از محدوده کمپین قرار دارد ");
            }

            result.IsPassed = minPurchaseCheck && dateCheck;
            return result;
        }

        /// <summary>
        /// Returns a lazy sequence over the order's priced products. Callers materialise it with
        /// ToList before use.
        /// </summary>
        private static IEnumerable<TargetsPriceDto> GetApplicableProducts(CampaignDiscountDto discount, TargetsDto targets)
        {
            // A discount with null or empty Targets applies to every product in the order.
            if (discount.Targets is null || !discount.Targets.Any())
            {
                return targets.TargetsPrice;
            }

            // Matching uses the (code, property code) pair. A null PropertyCode matches only
            // products whose PropertyProductCode is also null, not every variant of that code.
            var productSet = new HashSet<(long Code, long? PropertyCode)>(
                discount.Targets.Select(t => (t.Code, t.PropertyCode))
            );

            return targets.TargetsPrice.Where(x =>
                productSet.Contains((x.ProductCode, x.PropertyProductCode))
            );

        }
    }
}
