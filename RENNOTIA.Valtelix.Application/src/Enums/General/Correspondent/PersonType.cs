namespace RENNOTIA.Valtelix.Application.Enums.General.Correspondent;

/// <summary>
/// Kind of person a correspondent is, as stored in TarafH.IsHaghighi (1 real, 0 legal,
/// 2 civil partnership).
/// </summary>
public enum PersonType
{
    /// <summary>
    /// حقیقی
    /// </summary>
    Real = 1
}
