namespace RENNOTIA.Valtelix.Application.Enums.General;

/// <summary>
/// The input a condition field is filtered with; a field's FilterType holds the member's name.
/// </summary>
public enum FilterType
{
    Combo
}
