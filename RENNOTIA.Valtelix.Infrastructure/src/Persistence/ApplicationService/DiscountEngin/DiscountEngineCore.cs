/*
 * Answers discount eligibility by passing the conditions and context straight to the injected
 * IConditionEvaluator's boolean Evaluate, so every eligibility rule is the evaluator's.
 */
using RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;
using RENNOTIA.Valtelix.Domain.Entities.DiscountEngine;
using RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.DiscountEngin;

public class DiscountEngineCore : IDiscountEngineCore
{
    readonly IConditionEvaluator _conditionEvaluator;

    public DiscountEngineCore(IConditionEvaluator conditionEvaluator)
    {
        _conditionEvaluator = conditionEvaluator;
    }

    public async Task<bool> IsEligible(
        IEnumerable<DiscountEngineCondition> conditions,
        DiscountContext context)
    {
        // No messages are produced here; callers that need reasons must call EvaluateWithDetails
        // on the evaluator.
        return await _conditionEvaluator.Evaluate(conditions, context);
    }
}
