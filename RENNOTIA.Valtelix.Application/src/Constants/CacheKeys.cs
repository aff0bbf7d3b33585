/*
 * Resolves a cache group name to the cache key strings it covers, so one name can stand for
 * several keys; names that match no group come back as a single key.
 */
namespace RENNOTIA.Valtelix.Application.Constants;

public static class CacheKeyResolver
{
    public static string[] GetKeysByGroup(string groupName)
    {
        // Matching is exact and case-sensitive: "GetMenuQuery" returns { "GetMenuQuery" }, and
        // "menurelated" is returned as itself rather than expanded.
        return groupName switch
        {
            "MenuRelated" => CacheKeys.MenuRelated,
            "Audiencelated" => CacheKeys.Audiencelated,
            _ => new[] { groupName }
        };
    }
}

public static class CacheKeys
    {
    public const string MenuCategories = "GetMenuMenuCategoriesQuery";
    public const string MenuProductsData = "GetMenuProductsDataQuery";
    public const string Menu = "GetMenuQuery";
    public const string ProductInMenu = "GetProductInMenuQuery";
    public const string ProductListByMenuAndCategory = "GetProductListByMenuAndCategoryQuery";

    public const string AudienceItemsQuery = "GetAudienceItemsQuery";

    /// <summary>
    /// CacheKeyResolver returns this same array instance, so writing into a returned array changes
    /// this group for every later caller.
    /// </summary>
    public static readonly string[] MenuRelated =
    {
        MenuCategories,
        MenuProductsData,
        Menu,
        ProductInMenu,
        ProductListByMenuAndCategory
    };

    public static readonly string[] Audiencelated =
    {
        AudienceItemsQuery
    };

}
