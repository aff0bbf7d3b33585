namespace RENNOTIA.Valtelix.Domain.Enums.Treasury;

/// <summary>
/// The operation a treasury log entry records; its name is the operation name the log stores
/// ("Ins", "Edit", "Del").
/// </summary>
public enum TrsLogMode
{
    Ins,
    Edit,
    Del
}
