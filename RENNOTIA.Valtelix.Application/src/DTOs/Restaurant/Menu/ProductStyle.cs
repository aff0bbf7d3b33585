namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// How a product is displayed in the menu.
/// </summary>
public enum ProductStyle
{
    /// <summary>
    /// روند عادی
    /// </summary>
    Single = 1,

    /// <summary>
    /// Shown inside a category listing.
    /// </summary>
    InCategory = 2,

    /// <summary>
    /// Shown in search results.
    /// </summary>
    InSearch = 3
}
