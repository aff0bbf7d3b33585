/*
 * The numbers differ from ConditionOperatorDto: GreaterThan is 1 here but 5 there.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum ConditionalOperator
{
    GreaterThan = 1,
    LessThan = 2,
    Equal = 3,
    Contain = 4
}
