/*
 * Declares storage for menu categories keyed by a short code. Categories link to products through
 * MenuCategory_Product rows. It covers writes, an order number setter, and deletes of a category
 * or of its product links. Reads return a category, paged headers, short code-name items and
 * product lists, either per category or per menu and price list type.
 */
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuCategoryAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;

public interface IMenuCategoryRepository
{
    Task InsertAsync(MenuCategory entity);

    Task InsertProductAsync(MenuCategory_Product entity);

    Task UpdateAsync(MenuCategory entity);

    Task UpdateOrderNoAsync(short code, short orderNo);

    Task DeleteAsync(short code);

    /// <summary>
    /// productCode defaults to null, so a call may pass only the category code.
    /// </summary>
    Task DeleteProductAsync(short code, long? productCode = null);

    /// <summary>
    /// Besides the category code, takes an optional price list type, product code, product name and
    /// menu code.
    /// </summary>
    Task<MenuCategoryDto> GetAsync(short code, short? priceListTypeCode = null, long? productCode = null, string productName = null, short? menuCode = null);

    Task<ResultSet<MenuCategoryHeaderDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1);

    Task<ResultSet<ShortCodeNameDto>> GetItemsAsync(string search = null, string selectedCode = null);

    Task<IEnumerable<MenuCategoryProductDto>> GetProductsAsync(short? code = null);

    Task InsertLogAsync(string description, string operationName, string keyValue);
    /// <summary>
    /// priceListTypeCode is required, productCode is a list of nullable longs, and loadImage
    /// defaults to false.
    /// </summary>
    Task<IEnumerable<MenuCategoryProductDto>> GetProductsByMenuAsync(short? priceListTypeCode, List<long?> productCode = null, short? menuCode = null, bool loadImage = false);

    /// <summary>
    /// One row per category and product pair; a category with no products comes as one row with null product fields.
    /// </summary>
    Task<IEnumerable<CategoriesWithProducts>> GetCategoriesWithProduct();
}
