/*
 * Declares the data-access contract for invoice headers and their items, most often addressed by a
 * serial number paired with a short fiscal year. Insert and update take the FactorHeaderBase
 * entity, while many narrower Update methods each change one value or flag. Reads return header,
 * item, shop invoice, settlement and warehouse item DTOs, alongside count, maximum and existence
 * queries. Tax payer, reference code and reserve invoice lookups take their own keys in place of
 * serial and year.
 */
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Base;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;

#pragma warning disable CS1591
public interface IBaseFactorRepository
{
    Task InsertAsync(FactorHeaderBase entity);
    Task UpdateAsync(FactorHeaderBase entity);
    /// <summary>
    /// accDocumentNumber is a nullable long, so callers may pass null.
    /// </summary>
    Task UpdateAccDocumentNumberAsync(long serial, short fiscalYear, long? accDocumentNumber);
    /// <summary>
    /// Each of these takes one invoice by serial and fiscal year plus one new value;
    /// UpdateItemInCodeAsync keys on an item code instead.
    /// </summary>
    Task UpdateCertainedStateAsync(long serial, short fiscalYear, bool isCertained);
    Task UpdateCanceledStateAsync(long serial, short fiscalYear, bool isCanceled);
    Task UpdateProductDeliveryAddressAsync(long serial, short fiscalYear, string address);
    Task UpdateItemInCodeAsync(long itemCode, long itemInCode);
    Task UpdateTaxPayersControledStateAsync(long serial, short fiscalYear, bool isControled);
    /// <summary>
    /// Takes several item codes in one fiscal year and a single flag for the whole set.
    /// </summary>
    Task UpdateItemCancelledBaseStateAsync(IEnumerable<long> itemCodes, short fiscalYear, bool canBeBase);
    Task DeleteAsync(long serial, short fiscalYear);
    Task DeleteTaxInfoAsync(long serial, short fiscalYear);
    /// <summary>
    /// Unlike the two deletes above, this takes a set of serials, still within one fiscal year.
    /// </summary>
    Task DeleteTrsSettlementAsync(IEnumerable<long> serials, short fiscalYear);
    /// <summary>
    /// Marks the invoices as sent to the customer club (IsSent), so that the sendable-invoice
    /// query no longer picks them up.
    /// </summary>
    Task SetFactorIsSent(IEnumerable<long> serials, short fiscalYear);

    /// <summary>
    /// Takes several serials but one fiscal year, so invoices from different years need separate
    /// calls.
    /// </summary>
    Task<IEnumerable<FactorHeaderDto>> GetHeaderAsync(IEnumerable<long> serials, short fiscalYear);
    Task<IEnumerable<FactorItemDto>> GetItemsAsync(long serial, short fiscalYear);
    Task<ShopInvoiceDto> GetShopInvoiceAsync(long serial, short fiscalYear);
    Task<IEnumerable<ShopInvoiceItemDto>> GetShopInvoiceItemAsync(long serial, short fiscalYear);
    /// <summary>
    /// Keyed by serial and sale system code, with no fiscal year.
    /// </summary>
    Task<ShopInvoiceMelroriaDto> GetReserveInvoiceMelroriaAsync(long serial, short saleSystemCode);
    /// <summary>
    /// Takes only a serial, and its return type allows null.
    /// </summary>
    Task<IEnumerable<ShopInvoiceItemDto>?> GetShopInvoiceReserveItemAsync(long serial);
    Task<IEnumerable<ShopInvoiceSettlementDto>> GetShopInvoiceSettlementAsync(long serial, short fiscalYear);
    Task<ResultSet<WareHouseDocumentItemLongDto>> GetAllItemsBySerialAsync(long serial, short fiscalYear);
    Task<IEnumerable<long>?> GetStoresAsync(long serial, short fiscalYear);
    Task<List<long>> GetDeletedRowStore(long invoiceSerial, short fiscalYear);
    /// <summary>
    /// The lines of the stored invoice that the given item list no longer holds.
    /// </summary>
    Task<IEnumerable<FactorItemLiteDto>> GetDeletedProductsAsync(short fiscalYear, long serial, IEnumerable<FactorItemParamDto> items);
    Task<short> GetSaleModelCodeAsync(long serial, short fiscalYear);
    /// <summary>
    /// shoppingCenterCode defaults to null, so a caller may pass the sale model alone.
    /// </summary>
    Task UpdateSaleModelCodeAsync(long serial, short fiscalYear, short saleModelCode, short? shoppingCenterCode = null);
    Task<IEnumerable<long>> GetReferencedDocumentSerialsAsync(long serial, short fiscalYear);
    /// <summary>
    /// The result depends on three inputs: fiscal year, document type code and the tax payers
    /// numbering flag.
    /// </summary>
    Task<long> GetMaxNumberAsync(short fiscalYear, int documentTypeCode, bool isTaxPayersNumbering);
    Task ChangeCertainedStateAsync(IEnumerable<long> serials, short fiscalYear, bool isCertained);
    Task<IEnumerable<TrackingStateFactorItemDto>> GetNegativeRemainedStatedProducts(long serial, short fiscalYear, IEnumerable<long>? productCodes = null);
    Task<IEnumerable<FactorRemainedProduct>> GetNegativeRemainedProducts(short fiscalYear, long storeCode, long productCode, long? productPropertyCode, string? productSerialNumber, DateTime date);
    /// <summary>
    /// Bounded by a date range and a sale-document flag rather than a fiscal year; currentSerial is
    /// nullable.
    /// </summary>
    Task<long> GetCountAsync(DateTime fromDate, DateTime toDate, bool isSaleDocument, long? currentSerial);
    /// <summary>
    /// Every filter except the fiscal year defaults to null.
    /// </summary>
    Task<long> GetConfirmedCountAsync(short fiscalYear, DateTime? fromDate = null, bool? isInventoryEffectable = null, IEnumerable<long>? serials = null);
    Task<IEnumerable<long>> GetTaxPayersSentSerialsAsync(short fiscalYear, IEnumerable<long> serials);
    Task<IEnumerable<long>> GetTaxPayersRegisteredSerialsAsync(short fiscalYear, IEnumerable<long> serials);
    /// <summary>
    /// serial is nullable without a default, whereas IsNumberExistsAsync gives its serial a default
    /// of null.
    /// </summary>
    Task<bool> IsReferenceCodeExistsAsync(long referenceCode, short fiscalYear, int documentTypeCode, long? serial);
    /// <summary>
    /// One keys on a base article code, the other on a base item code; both return a lite header
    /// DTO.
    /// </summary>
    Task<FactorHeaderLiteDto> GeBaseFactorAsync(long baseArticleCode);
    Task<FactorHeaderLiteDto> GeBaseFactorCanceledAsync(long baseItemCode);
    Task InsertLogAsync(string description, string operationName, string keyValue);
    Task<bool> HasLinkUserAsync(int userCode);
    Task<bool> HasLinkProductAsync(long productCode);
    Task<FactorHeaderLiteDto> GetHeaderByItemCode(long itemCode);
    Task<IEnumerable<long>> GetItemCodesAsync(long serial, short fiscalYear);
    Task<decimal> GetServicesAmount(long serial, short fiscalYear);
    Task<IEnumerable<FactorProductDto>> GetServiceProducts(long serial, short fiscalYear);
    Task<bool> IsNumberExistsAsync(short fiscalYear, int documentTypeCode, long number, long? serial = default);
    Task<string?> GetTaxPayersIdByItemCodeAsync(IEnumerable<long> itemCodes);
    Task<decimal> GetBaseQtyAsync(long baseItemCode);
    Task<IEnumerable<FactorItemRemainedDto>> GetRemainedByItemAsync(IEnumerable<FactorItemParamDto> items, DateTime dateTime, long storeCode, int stateInOut,
        short fiscalYear, long? serial = default);
    /// <summary>
    /// Takes no arguments, unlike GetMaxNumberAsync and GetMaxSerialAsync, which both take a fiscal
    /// year.
    /// </summary>
    Task<long> GetMaxReferenceCodeInDayAsync();
    Task<decimal> GetSumSettlementAmountAsync(long serial, short fiscalYear);
    Task<bool> HasInDocumentAsync(long serial, short fiscalYear);
    Task ClearInDocument(long itemInCode);
    Task<long> GetMaxSerialAsync(short fiscalYear);
    /// <summary>
    /// Requires only the sale system; every other filter defaults to null and pageNo to -1.
    /// </summary>
    Task<ResultSet<ShopInvoiceHeaderDto>> GetAllShopInvoiceAsync(ShopSystemType saleSystem, int? issuerUserCode = null, DateTime? fromDate = null,
        DateTime? toDate = null, bool? hasAccDocument = null, string? filter = null, string? sort = null, int pageNo=-1);
    /// <summary>
    /// Shares the filters of GetAllShopInvoiceAsync except filter, sort and paging, and returns one
    /// summary DTO.
    /// </summary>
    Task<ShopInvoiceSettlementSummaryDto> GetShopInvoiceSettlementSummaryAsync(ShopSystemType saleSystem, int? issuerUserCode = null, DateTime? fromDate = null,
        DateTime? toDate = null, bool? hasAccDocument = null);
    /// <summary>
    /// Keyed by number and serial, without a fiscal year.
    /// </summary>
    Task<bool> IsValidTaxPayersNumberAsync(long number, long serial);
    Task<DateTime> GetReferenceFactorDateByTaxIdAsync(string taxPayersReferenceId);
    Task<bool> IsSendTaxPayersAsync(long serial, short fiscalYear);
}
