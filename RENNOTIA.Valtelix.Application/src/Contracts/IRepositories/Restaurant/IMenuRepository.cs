/*
 * Declares storage for menus keyed by a short code. Menus link to categories through
 * Menu_MenuCategory rows. It covers writes, and deletes of a menu or of its category links. Reads
 * return a menu with or without categories, headers by product codes, paged lists, product prices,
 * item lists optionally narrowed by hall, and products with a thumbnail option.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;

public interface IMenuRepository
{
    Task InsertAsync(Menu entity);

    Task InsertCategoryAsync(Menu_MenuCategory entity);

    Task UpdateAsync(Menu entity);

    Task DeleteAsync(short code);

    /// <summary>
    /// categoryCode defaults to null, so a call may name only the menu code.
    /// </summary>
    Task DeleteCategoryAsync(short code, short? categoryCode = null);

    Task<MenuDto> GetAsync(short code);

    /// <summary>
    /// Takes a list of product codes and returns a plain list of headers instead of a ResultSet.
    /// </summary>
    Task<List<MenuHeaderDto>> GetByProductCodes(List<long> productCodes);

    Task<MenuDto> GetMenuIncludeCategoryAsync(short code);

    Task<ResultSet<MenuHeaderDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1);

    Task<ResultSet<MenuProductPriceDto>> GetProductByMenuAsync(short? code, string filter = null, string sort = null, int pageNo = -1);

    Task<ResultSet<MenuItemDto>> GetItemsAsync(string search = null, string selectedCode = null);

    Task<ResultSet<MenuItemDto>> GetItemsBySaloonAsync(string search = null, string selectedCode = null, int? hallCode = null);

    Task<IEnumerable<MenuMenuCategoryDto>> GetCategoriesAsync(short code);

    /// <summary>
    /// Every filter is optional, and loadPicThumb defaults to false.
    /// </summary>
    Task<IEnumerable<MenuProductDto>> GetProductsAsync(short? menuCode, short? categoryCode = null, long? productCode = null, string productSearch = null, bool loadPicThumb = false);

    Task InsertLogAsync(string description, string operationName, string keyValue);

    /// <summary>
    /// Takes a required menu code and returns a plain list.
    /// </summary>
    Task<List<ProductAutoOpenModifierDto>> GetProductsIsAutoOpenModifier(short menuCode);
}
