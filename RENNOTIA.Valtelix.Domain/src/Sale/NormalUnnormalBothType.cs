namespace RENNOTIA.Valtelix.Domain.Enums;

/// <summary>
/// Which outputs of a product a sales summary counts: the normal ones, the abnormal ones or both.
/// No stored value or query names the numbers, so they follow the order of the names.
/// </summary>
public enum NormalUnnormalBothType
{
    Normal,
    Unnormal,
    Both
}
