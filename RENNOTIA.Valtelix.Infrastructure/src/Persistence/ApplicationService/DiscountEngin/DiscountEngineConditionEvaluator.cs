/*
 * Checks a discount rule's conditions against the field values in a DiscountContext and can also
 * collect Persian explanation messages. EvaluateWithDetails walks the conditions in order. It
 * skips any condition whose first operand is blank (except IsEmpty and IsNotEmpty) or whose field
 * is missing from context.Data. Each remaining condition goes to a comparer chosen by its field
 * type, and the results are folded left to right using each condition's LogicalOperator. Evaluate
 * is the boolean-only path with messages turned off. Failure reasons, including a club-group name
 * lookup through the unit of work, are built only in detail mode.
 */
using RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;
using RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.DTOs.DiscountEnginDto;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;
using RENNOTIA.Valtelix.Domain.Entities.DiscountEngine;
using RENNOTIA.Valtelix.Domain.Enums.DiscountEngin;
using RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.DiscountEngin;

public class DiscountEngineConditionEvaluator : IConditionEvaluator
{
    readonly IDiscountFieldInterpreter _fieldInterpreter;
    /// <summary>
    /// Used only by GetConditionFailReason, to turn a ClubGroupId operand into the group's name.
    /// </summary>
    readonly IUnitOfWorkContext _unitOfWorkContext;

    public DiscountEngineConditionEvaluator(IDiscountFieldInterpreter fieldInterpreter, IUnitOfWorkContext unitOfWorkContext)
    {
        _fieldInterpreter = fieldInterpreter;
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Passing false skips message building and the club-group lookup, so this path never queries
    /// the repository.
    /// </summary>
    public async Task<bool> Evaluate(IEnumerable<DiscountEngineCondition> conditions, DiscountContext context)
        => (await EvaluateWithDetails(conditions, context, false)).IsPassed;

    public async Task<ConditionEvaluationResult> EvaluateWithDetails(IEnumerable<DiscountEngineCondition> conditions, DiscountContext context, bool withDetail = true)
    {
        // Starting as passed means an empty list, or a list where every condition is skipped,
        // counts as eligible.
        var result = new ConditionEvaluationResult { IsPassed = true };

        // Materialized once so Any and the foreach do not enumerate the source twice.
        var conditionList = conditions.ToList();
        if (!conditionList.Any())
        {
            return result;
        }

        var model = context.Data;

        bool finalResult = true;
        // Marks the first condition that is actually evaluated; that condition seeds the result
        // and its own LogicalOperator is ignored.
        bool first = true;

        foreach (var condition in conditionList)
        {
            var fieldLabel = _fieldInterpreter.GetDisplayName(condition.FieldName);
            string fieldLabelOriginal = condition.FieldName;
            // IsEmpty and IsNotEmpty need no operand, so they are exempt. Any other condition with
            // a blank operand is left out of the result entirely instead of failing.
            if (string.IsNullOrWhiteSpace(condition.OperandValue1) && condition.Operator != DiscountEngineConditionOperator.IsEmpty && condition.Operator != DiscountEngineConditionOperator.IsNotEmpty)
            {
                // اگر عملوند اول خالی است توضیح بده
                if (withDetail)
                    result.Messages.Add($"⚠️ مقدار عملوند برای شرط '{fieldLabel}' خالی است، از بررسی صرف‌نظر شد.");
                continue;
            }

            // A field absent from the context is also skipped, so it neither passes nor fails the
            // rule.
            if (!model.TryGetValue(condition.FieldName, out var fieldValue))
            {
                // اگر فیلد در context وجود نداشت به جای رد کردن بنویس که نادیده گرفته شد
                if (withDetail)
                    result.Messages.Add($"⚠️ فیلد '{fieldLabel}' در داده‌های context یافت نشد.");
                continue;
            }

            // Returns false rather than throwing when a value or operand cannot be converted.
            var itemResult = EvaluateSingleCondition(condition, fieldValue);

            if (!itemResult && withDetail)
            {
                // Awaited only in detail mode and only for failed conditions, because it may hit
                // the database.
                var failReason = await GetConditionFailReason(condition, fieldValue, fieldLabel, fieldLabelOriginal, _unitOfWorkContext);
                result.Messages.Add($"❌ شرط '{fieldLabel}' برقرار نیست: {failReason}");
            }

            if (first)
            {
                finalResult = itemResult;
                first = false;
            }
            else
            {
                // There is no precedence: the conditions fold strictly left to right. For example,
                // A=false, then B=true with Or, then C=false with And gives (false||true)&&false =
                // false. Any operator other than And acts as Or.
                finalResult = condition.LogicalOperator == DiscountEngineLogicalOperator.And
                    ? finalResult && itemResult
                    : finalResult || itemResult;
            }
        }

        result.IsPassed = finalResult;
        // The success message is added only when the folded result passed; failures leave just the
        // per-condition messages.
        if (finalResult && withDetail)
        {
            result.Messages.Add("✅ شروط اولیه برقرار هست.");
        }

        return result;
    }

    /// <summary>
    /// The catch-all turns format and cast errors from the typed comparers into false, so a
    /// malformed operand fails its condition instead of the whole evaluation. Field types not
    /// matched explicitly fall back to string comparison.
    /// </summary>
    static bool EvaluateSingleCondition(DiscountEngineCondition condition, object? value)
    {
        try
        {
            return condition.FieldType switch
            {
                DiscountEngineFieldType.DateTime => EvaluateDateCondition(condition, value),
                DiscountEngineFieldType.Numeric => EvaluateNumericCondition(condition, value),
                DiscountEngineFieldType.Boolean => EvaluateBooleanCondition(condition, value),
                DiscountEngineFieldType.Text => EvaluateStringCondition(condition, value),
                _ => EvaluateStringCondition(condition, value)
            };
        }
        catch
        {
            // در صورت خطا false برمی‌گرداند
            return false;
        }
    }

    /// <summary>
    /// A null field value converts to 0. Between is inclusive on both ends and NotBetween is
    /// strict. Both are false when there is no second operand. For example, a value of 150 with
    /// operands 100 and 200 passes Between and fails NotBetween. Text-only operators such as
    /// Contains fall to false.
    /// </summary>
    static bool EvaluateNumericCondition(DiscountEngineCondition c, object? value)
    {
        decimal fieldValue = Convert.ToDecimal(value);
        decimal operand1 = Convert.ToDecimal(c.OperandValue1);
        decimal? operand2 = !string.IsNullOrEmpty(c.OperandValue2)
            ? Convert.ToDecimal(c.OperandValue2)
            : null;

        return c.Operator switch
        {
            DiscountEngineConditionOperator.Equal => fieldValue == operand1,
            DiscountEngineConditionOperator.NotEqual => fieldValue != operand1,
            DiscountEngineConditionOperator.GreaterThan => fieldValue > operand1,
            DiscountEngineConditionOperator.GreaterThanOrEqual => fieldValue >= operand1,
            DiscountEngineConditionOperator.LessThan => fieldValue < operand1,
            DiscountEngineConditionOperator.LessThanOrEqual => fieldValue <= operand1,
            DiscountEngineConditionOperator.Between => operand2.HasValue && fieldValue >= operand1 && fieldValue <= operand2.Value,
            DiscountEngineConditionOperator.NotBetween => operand2.HasValue && (fieldValue < operand1 || fieldValue > operand2.Value),
            _ => false
        };
    }

    /// <summary>
    /// Equal and NotEqual compare only the date part, but the ordering operators compare full
    /// timestamps. So a value later on the operand's own day is Equal to an operand at midnight and
    /// also GreaterThan it. A null value converts to DateTime.MinValue.
    /// </summary>
    static bool EvaluateDateCondition(DiscountEngineCondition c, object? value)
    {
        DateTime fieldValue = Convert.ToDateTime(value);
        DateTime operand1 = Convert.ToDateTime(c.OperandValue1);
        DateTime? operand2 = !string.IsNullOrWhiteSpace(c.OperandValue2)
            ? Convert.ToDateTime(c.OperandValue2)
            : null;

        return c.Operator switch
        {
            DiscountEngineConditionOperator.Equal => fieldValue.Date == operand1.Date,
            DiscountEngineConditionOperator.NotEqual => fieldValue.Date != operand1.Date,
            DiscountEngineConditionOperator.GreaterThan => fieldValue > operand1,
            DiscountEngineConditionOperator.GreaterThanOrEqual => fieldValue >= operand1,
            DiscountEngineConditionOperator.LessThan => fieldValue < operand1,
            DiscountEngineConditionOperator.LessThanOrEqual => fieldValue <= operand1,
            DiscountEngineConditionOperator.Between => operand2.HasValue && fieldValue >= operand1 && fieldValue <= operand2.Value,
            DiscountEngineConditionOperator.NotBetween => operand2.HasValue && (fieldValue < operand1 || fieldValue > operand2.Value),
            _ => false
        };
    }

    /// <summary>
    /// Both sides are trimmed and null becomes empty, so a whitespace-only value satisfies IsEmpty.
    /// Equal and Contains ignore case, but the list checks are case-sensitive. For example, operand
    /// "A, B ,c" splits to A, B and c, so the value "b" is not InList.
    /// </summary>
    static bool EvaluateStringCondition(DiscountEngineCondition c, object? value)
    {
        var fieldValue = value?.ToString()?.Trim() ?? string.Empty;
        var operandValue = c.OperandValue1?.Trim() ?? string.Empty;

        return c.Operator switch
        {
            DiscountEngineConditionOperator.Equal => fieldValue.Equals(operandValue, StringComparison.OrdinalIgnoreCase),
            DiscountEngineConditionOperator.NotEqual => !fieldValue.Equals(operandValue, StringComparison.OrdinalIgnoreCase),
            DiscountEngineConditionOperator.Contains => fieldValue.Contains(operandValue, StringComparison.OrdinalIgnoreCase),
            DiscountEngineConditionOperator.NotContains => !fieldValue.Contains(operandValue, StringComparison.OrdinalIgnoreCase),
            DiscountEngineConditionOperator.InList => operandValue.Split(',').Select(x => x.Trim()).Contains(fieldValue),
            DiscountEngineConditionOperator.NotInList => !operandValue.Split(',').Select(x => x.Trim()).Contains(fieldValue),
            DiscountEngineConditionOperator.IsEmpty => string.IsNullOrEmpty(fieldValue),
            DiscountEngineConditionOperator.IsNotEmpty => !string.IsNullOrEmpty(fieldValue),
            _ => false
        };
    }

    /// <summary>
    /// Only Equal and NotEqual are supported. An operand string other than a true/false word
    /// throws, and the caller turns that into a failed condition.
    /// </summary>
    static bool EvaluateBooleanCondition(DiscountEngineCondition c, object? value)
    {
        bool fieldValue = Convert.ToBoolean(value);
        bool operandValue = Convert.ToBoolean(c.OperandValue1);

        return c.Operator switch
        {
            DiscountEngineConditionOperator.Equal => fieldValue == operandValue,
            DiscountEngineConditionOperator.NotEqual => fieldValue != operandValue,
            _ => false
        };
    }

    // متد ایزوله شده: تلاش برای دریافت دلیل نقض شرط (در صورت نیاز)
    static async Task<string> GetConditionFailReason(
     DiscountEngineCondition condition,
     object? fieldValue,
     string fieldLabel,
     string fieldLabelOriginal,
     IUnitOfWorkContext unitOfWorkContext)
    {
        // For ClubGroupId the operand holds a group id, so the message shows that group's name
        // instead. If no group matches, operandValue is null and the name renders as nothing in
        // the message.
        string operandValue = "";
        if (fieldLabelOriginal == "ClubGroupId")
        {
            var uow = unitOfWorkContext.GetUnitOfWork();

            var id = condition.OperandValue1.ToInt();
            // Only the first group returned for the id is used.
            var cluggroup = (await uow.ClubGroupRepository.GetAsync(x => x.Id == id,
                                                                new Dictionary<string, string> { { nameof(ClubGroup), "grp" } })).ToList()
                                                                .FirstOrDefault();
            operandValue = cluggroup?.GroupName;
        }
        else
        {
            // "—" stands in for a missing operand so the message never shows a bare gap.
            operandValue = condition.OperandValue1 ?? "—";
        }

        string actualValue = fieldValue?.ToString() ?? "—";
        string secondValue = condition.OperandValue2 ?? "—";

        // Each message states why the operator's expectation was not met. Any operator not listed
        // gets a generic message showing the actual and expected values.
        return condition.Operator switch
        {
            DiscountEngineConditionOperator.Equal =>
                $"مقدار «{fieldLabel}» برابر با «{operandValue}» نیست.",

            DiscountEngineConditionOperator.NotEqual =>
                $"مقدار «{fieldLabel}» نباید برابر با «{operandValue}» باشد.",

            DiscountEngineConditionOperator.GreaterThan =>
                $"مقدار «{fieldLabel}» ({actualValue}) کوچکتر از مقدار مورد انتظار «{operandValue}» است.",

            DiscountEngineConditionOperator.GreaterThanOrEqual =>
                $"مقدار «{fieldLabel}» ({actualValue}) کمتر از حداقل مجاز «{operandValue}» است.",

            DiscountEngineConditionOperator.LessThan =>
                $"مقدار «{fieldLabel}» ({actualValue}) بزرگ‌تر از مقدار مجاز «{operandValue}» است.",

            DiscountEngineConditionOperator.LessThanOrEqual =>
                $"مقدار «{fieldLabel}» ({actualValue}) بزرگ‌تر از حد مجاز «{operandValue}» است.",

            DiscountEngineConditionOperator.Between =>
                $"مقدار «{fieldLabel}» ({actualValue}) بین «{operandValue}» و «{secondValue}» قرار ندارد.",

            DiscountEngineConditionOperator.NotBetween =>
                $"مقدار «{fieldLabel}» ({actualValue}) نباید بین «{operandValue}» و «{secondValue}» باشد.",

            DiscountEngineConditionOperator.InList =>
                $"مقدار «{fieldLabel}» ({actualValue}) در فهرست مقادیر مجاز «{operandValue}» وجود ندارد.",

            DiscountEngineConditionOperator.NotInList =>
                $"مقدار «{fieldLabel}» ({actualValue}) نباید در فهرست مقادیر «{operandValue}» باشد.",

            DiscountEngineConditionOperator.Contains =>
                $"مقدار «{fieldLabel}» ({actualValue}) شامل عبارت «{operandValue}» نیست.",

            DiscountEngineConditionOperator.NotContains =>
                $"مقدار «{fieldLabel}» ({actualValue}) نباید شامل عبارت «{operandValue}» باشد.",

            DiscountEngineConditionOperator.IsEmpty =>
                $"فیلد «{fieldLabel}» دارای مقدار است، در حالی که باید خالی باشد.",

            DiscountEngineConditionOperator.IsNotEmpty =>
                $"فیلد «{fieldLabel}» خالی است، در حالی که باید مقدار داشته باشد.",

            _ =>
                $"شرط برای «{fieldLabel}» برقرار نیست (مقدار فعلی: {actualValue}، مقدار مورد انتظار: {operandValue})."
        };
    }
}
