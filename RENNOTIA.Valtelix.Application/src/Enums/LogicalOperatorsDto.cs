namespace RENNOTIA.Valtelix.Application.Enums;

/// <summary>
/// Zero is And, so an unset value means And.
/// </summary>
public enum LogicalOperatorsDto
{
    /// <summary>
    /// و
    /// </summary>
    And = 0,

    /// <summary>
    /// یا
    /// </summary>
    Or = 1
}
