namespace RENNOTIA.Valtelix.Application.Enums.Accounting;

/// <summary>
/// Ordered from draft to final, so a higher value is a later state.
/// </summary>
public enum DocumentState
{
    Note = 1,

    Temp = 2,

    Certain = 3,

    Final = 4,

    /// <summary>
    /// A filter value, not a state a document is saved in: certain or final documents (3 or 4).
    /// </summary>
    Intermediate = 5
}
