namespace RENNOTIA.Valtelix.Domain.Enums.Accounting;

/// <summary>
/// Values are explicit and not in declaration order (CostCenter 20, Detail 21, Project 22), so
/// compare levels by name, never by position.
/// </summary>
public enum DetailAccountLevel
{
    None = -1,
    /// <summary>
    /// معین
    /// </summary>
    Detail = 21,
    /// <summary>
    /// مرکز ریالی
    /// </summary>
    CostCenter = 20,
    /// <summary>
    /// پروژه
    /// </summary>
    Project = 22
}
