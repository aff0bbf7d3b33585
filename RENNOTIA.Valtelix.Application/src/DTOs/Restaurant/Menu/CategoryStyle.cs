namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// Menu category display style; values start at 1.
/// </summary>
public enum CategoryStyle
{
    /// <summary>
    /// Normal
    /// </summary>
    Normal = 1,
    /// <summary>
    /// Widget
    /// </summary>
    Widget = 2,
    /// <summary>
    /// Layout chosen by how many products the category holds.
    /// </summary>
    ByProductCount = 3
}
