/*
 * Evaluates discount-engine conditions against a DiscountContext, either as a plain boolean or as
 * a ConditionEvaluationResult.
 */
using RENNOTIA.Valtelix.Domain.Entities.DiscountEngine;
using RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;
using RENNOTIA.Valtelix.Application.Models.Enums;
using RENNOTIA.Valtelix.Application.DTOs.DiscountEnginDto;

namespace RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;

public interface IConditionEvaluator
{
    Task<bool> Evaluate(IEnumerable<DiscountEngineCondition> conditions, DiscountContext context);
    /// <summary>
    /// withDetail defaults to true, so callers get the detailed result unless they pass false.
    /// </summary>
    Task<ConditionEvaluationResult> EvaluateWithDetails(IEnumerable<DiscountEngineCondition> conditions, DiscountContext context,bool withDetail=true);
}
