namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// Records which page the user came from.
/// </summary>
public enum NavigationSource
{
    /// <summary>
    /// SearchPage
    /// </summary>
    SearchPage = 1,
    /// <summary>
    /// CategoryPage
    /// </summary>
    CategoryPage = 2
}
