/*
 * Declares the data-access contract for products: entity insert, update and delete, several paged
 * listings and item lookups, and many single-value reads keyed by either the numeric code or a
 * string id. Links to modifiers and default summaries are managed separately as pairs of product
 * code and short code, apart from the product entity. Inventory is read for a fiscal year as a
 * per-store page, as a value up to a date, or as a current value in one store. Further members
 * check links from units and stores and whether a product is a service.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IProductRepository
{
    Task InsertAsync(Product entity);
    Task UpdateAsync(Product entity);
    Task DeleteAsync(long code);
    /// <summary>
    /// Every argument is optional; picThumb defaults to false and the page to 0, and fields and
    /// selectionCriteria are free strings.
    /// </summary>
    Task<ResultSet<ProductDto>> GetAllAsync(
        bool picThumb = false,
        long? storeCode = null,
        long? groupCode = null,
        string? filter = null,
        string? sort = null,
        int pageNo = 0,
        string? fields = null,
        string? selectionCriteria = null
    );
    /// <summary>
    /// Besides search and selectedCode, the lookup can be narrowed by code, group, store, page or a
    /// string id.
    /// </summary>
    Task<ResultSet<ProductItemDto>> GetItemsAsync(
        long? code = null,
        long? groupCode = null,
        long? storeCode = null,
        string? search = null,
        string? selectedCode = null,
        int? pageNo = null,
        string? id = null);

    /// <summary>
    /// Service items take only search and selectedCode, with no paging.
    /// </summary>
    Task<ResultSet<ProductItemDto>> GetServiceItemsAsync(
        string? search = null,
        string? selectedCode = null);

    Task<ResultSet<ProductLiteDto>> GetAllLiteAsync(
        long? groupCode = null,
        string? filter = null,
        string? sort = null,
        int pageNo = 0);
    /// <summary>
    /// The result is a nullable string, and propertyCode optionally narrows the lookup to one
    /// variant.
    /// </summary>
    Task<string?> GetNameByIdAsync(string id, long? propertyCode = null);
    Task<ProductDetailDto> GetProductByCode(long code);
    /// <summary>
    /// Takes a store code as well as the barcode, so the price is read for one store.
    /// </summary>
    Task<ProductPriceLiteDto> GetProductPriceByBarcodeAsync(long storeCode, string barcode);
    Task<long> GetProductCodeAsync(string id);
    /// <summary>
    /// Returns the id as a string for a product group code.
    /// </summary>
    Task<string> GetMaxIdAsync(long productGroupCode);
    Task<bool> IsUniqueIdAsync(string id, long? code = null);
    /// <summary>
    /// Has the same shape as the barcode repository's duplicate check: barcodes in, duplicated ones
    /// out, with an optional product code.
    /// </summary>
    Task<IEnumerable<string>> GetDuplicateBarcodes(IEnumerable<string> barcodes, long? productCode = null);
    Task<ResultSet<ProductReachedOrderCountAlarmDto>> GetAllProductReachedOrderCountAlarm(short fiscalYear);
    Task<bool> HasLinkUnitAsync(long unitCode);
    Task<bool> HasLinkSecondaryUnitAsync(long unitCode);
    Task<IEnumerable<ProductUnitDto>> GetProductUnitsByShenaseAsync(string productId);
    Task<bool> HasLinkStoreAsync(long storeCode);
    Task<IEnumerable<StoreDto>> GetProductStoreByShenaseAsync(string productId);
    Task<long> GetTopValidStoreAsync(long productCode);
    /// <summary>
    /// Fiscal year is required; isEffectiveInventory defaults to true, toDateLocal is a date passed
    /// as a string, and pageNo defaults to -1 rather than the 0 used by GetAllAsync.
    /// </summary>
    Task<ResultSet<ProductInventoryDto>> GetInventoryGroupByStore(short fiscalYear, bool isEffectiveInventory = true,
        long? productCode = null, long? propertyCode = null, string? toDateLocal = null, string? filter = null, string? sort = null, int pageNo = -1);
    Task<bool> IsDuplicatedAsync(string name, long? code = null);
    /// <summary>
    /// True when a product with this code exists (shop invoice validators).
    /// </summary>
    Task<bool> IsExiteAsync(long code, CancellationToken cancellationToken = default);
    /// <summary>
    /// The code is optional here.
    /// </summary>
    Task<bool> IsVariableRateUnitExistsAsync(long? code = null);
    Task<IEnumerable<SecondaryUnitDto>> GetUnitLinkDetailAsync(long? productCode = null);
    /// <summary>
    /// Every key is required except propertyCode: fiscal year, toDate, store, unit and product
    /// code.
    /// </summary>
    Task<decimal> GetInventoryAsync(short fiscalYear, DateTime toDate, long storeCode, long unitCode, long code, long? propertyCode = null);
    Task<ResultSet<ProductInGroupDto>> GetAllInGroup(long groupCode, string? filter = null, string? sort = null, int pageNo = 0);
    /// <summary>
    /// Takes a database name rather than a product code.
    /// </summary>
    Task<bool> IsSerialStateExistsAsync(string databaseName);
    Task<decimal> GetDefaultPriceInAsync(long code);
    /// <summary>
    /// Reads by numeric code, while GetMainUnitByIdAsync reads by string id; both return the unit
    /// as a long.
    /// </summary>
    Task<long> GetMainUnit(long code);
    /// <summary>
    /// The main unit of the product with the given id.
    /// </summary>
    Task<long> GetMainUnitByIdAsync(string id);
    /// <summary>
    /// Both return CodeNameModel pages for one short modifier or default summary code.
    /// </summary>
    Task<ResultSet<CodeNameModel>> GetAllByModifierAsync(short modifierCode);
    Task<ResultSet<CodeNameModel>> GetAllByDefaultSummaryAsync(short defaultSummaryCode);
    Task InsertModifierAsync(short modifierCode, long productCode);
    Task InsertDefaultSummaryAsync(short defaultSummaryCode, long productCode);
    /// <summary>
    /// On delete the short code is optional, so a call may name only the product.
    /// </summary>
    Task DeleteModifierAsync(long productCode, short? modifierCode = null);
    Task DeleteDefaultSummaryAsync(long productCode, short? defaultSummaryCode = null);
    /// <summary>
    /// Both take no arguments and return one ProductLiteDto each.
    /// </summary>
    Task<ProductLiteDto> GetShippingCostProductAsync();
    Task<ProductLiteDto> GetServiceChargeProductAsync();
    Task<bool> IsServicesAsync(long code);
    /// <summary>
    /// The property code names one variant of the product.
    /// </summary>
    Task<ProductLiteDto> GetLiteAsync(long code, long? propertyCode = null);
    Task InsertLogAsync(string description, string operationName, string keyValue);
    /// <summary>
    /// propertyCode is nullable but must be passed, unlike in GetLiteAsync where it is optional.
    /// </summary>
    Task<decimal> GetCurrentInventoryInStoreAsync(long code, long? propertyCode, long storeCode, short fiscalYear);
}
