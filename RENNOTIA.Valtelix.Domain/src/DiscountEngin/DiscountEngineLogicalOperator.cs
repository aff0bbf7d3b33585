/*
 * Joins discount conditions; And is 0, so an unset value means And.
 */
namespace RENNOTIA.Valtelix.Domain.Enums.DiscountEngin;

public enum DiscountEngineLogicalOperator
{
    And = 0,
    Or = 1
}
