namespace RENNOTIA.Valtelix.Application.Enums.Dashboard;

/// <summary>
/// Grouping period for ordering charts.
/// </summary>
public enum OrderingTimeType
{
    /// <summary>
    /// ماهیانه
    /// </summary>
    Monthly = 1,

    /// <summary>
    /// هفتگی
    /// </summary>
    Weekly = 2
}
