/*
 * Disabled is 0 and the default; And is 1 here, but 0 in LogicalOperatorsDto.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum LogicalOperator
{
    And = 1,
    Or = 2,
    Disabled = 0
}
