/*
 * Comparison operators for discount conditions, numbered 1 to 14, with evaluator aliases sharing
 * those values.
 */
namespace RENNOTIA.Valtelix.Domain.Enums.DiscountEngin;

public enum DiscountEngineConditionOperator
{
    Equal = 1,
    NotEqual = 2,
    LessThan = 3,
    LessThanEqual = 4,
    GreaterThan = 5,
    GreaterThanEqual = 6,
    Between = 7,
    NotBetween = 8,
    In = 9,
    NotIn = 10,
    Like = 11,
    NotLike = 12,
    IsNull = 13,
    IsNotNull = 14,

    // The names the condition evaluator uses for the same operators.
    LessThanOrEqual = LessThanEqual,
    /// <summary>
    /// Each alias shares its value, so Enum.ToString may return either name; compare by value.
    /// </summary>
    GreaterThanOrEqual = GreaterThanEqual,
    InList = In,
    NotInList = NotIn,
    Contains = Like,
    NotContains = NotLike,
    IsEmpty = IsNull,
    IsNotEmpty = IsNotNull
}
