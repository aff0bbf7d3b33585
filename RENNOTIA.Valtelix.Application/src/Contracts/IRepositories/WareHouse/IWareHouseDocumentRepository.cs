using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

/// <summary>
/// Stock document repository built on the shared invoice repository, with prime cost, numbering,
/// linking and sorting operations added.
/// </summary>
public interface IWareHouseDocumentRepository : IBaseInvoiceRepository
{
    /// <summary>
    /// Prime cost is worked out per product, unit and optional property as of the given date and
    /// document type.
    /// </summary>
    Task<decimal> CalculatePrimeCostAsync(int type, DateTime date, long productCode, long unitCode, long? productPropertyCode);

    /// <summary>
    /// Each of the following updates the stored prime cost of one item, by a given value or by a
    /// named costing method.
    /// </summary>
    Task UpdatePrimeCostAsync(long itemCode, decimal primeCost);
    /// <summary>
    /// isUpdateSumPrice also rewrites the item's total price from the new prime cost.
    /// </summary>
    Task UpdatePrimeCostAsync(long itemCode, decimal primeCost, bool isUpdateSumPrice);
    Task UpdatePrimeCostFifoAsync(long itemCode);
    Task UpdatePrimeCostAvgAsync(long itemCode);
    Task UpdatePrimeCostProductionAsync(long itemCode);
    
    
    /// <summary>
    /// Recalculates prime cost up to the given date for the listed products only.
    /// </summary>
    Task UpdatePrimeCostInAsync(DateTime toDate, IEnumerable<long> productCodes);
    Task<decimal> GetPrimeCostByItemCodeAsync(long itemCode);

    Task<ResultSet<DocumentItemRialDto>> GetManualListForRialAsync();
    /// <summary>
    /// Receipt lines whose cost follows purchases, and receipt lines of sale returns, for costing.
    /// </summary>
    Task<ResultSet<DocumentItemRialDto>> GetInListBaseOnPurchaseAsync();
    Task<ResultSet<DocumentItemRialDto>> GetInListBySaleReturnAsync();

    /// <summary>
    /// Products that would go negative in a store before the given document (its Persian date and
    /// time).
    /// </summary>
    Task<IEnumerable<ProductInventoryDto>> GetNegativeProductInventoryBeforeFactorAsync(short fiscalYear, long serial, string dateFa, string time);
    /// <summary>
    /// Inventory of the listed products up to the date, in one store and in all stores.
    /// </summary>
    Task<IEnumerable<ProductInventoryAllDto>> GetProductInventoryAsync(long storeCode, short fiscalYear, DateTime date, IEnumerable<long> productCodes);
    /// <summary>
    /// Inventory of one product per serial number and expiry date, in the given unit.
    /// </summary>
    Task<ResultSet<ProductInventoryGroupedbyTrackingDto>> GetProductInventoryGroupedbyTrackingAsync(short fiscalYear, string productId, long? productPropertyCode, string productTrackingState, long unitCode, long? storeCode = null);

    /// <param name="isSaleDocument">true is sale, false is purchase, null is all</param>
    Task<ResultSet<WareHouseDocumentItemLongDto>> GetAllItemsAsync(bool? isSaleDocument, IEnumerable<long>? serials, DateTime? fromDate, DateTime? toDate,  
                                                                          int? documentTypeCode, bool? isCanceled, string? trackingCode, short fiscalYear, string? filter = null, string? sort = null, int pageNo = 0);

    /// <summary>
    /// Numbering is per document type and fiscal year, and the taxpayers numbering method is chosen
    /// by the flag.
    /// </summary>
    Task<long> GetMaxNumberAsync(int documentTypeCode, short fiscalYear, bool isTaxPayersNumberingMethod);

    Task DeleteAsync(IEnumerable<long> serials);
    /// <summary>
    /// A fiscal year left at default passes zero.
    /// </summary>
    Task DeleteSettlementAsync(IEnumerable<long> serials, short fiscalYear = default);
    Task CancelAsync(IEnumerable<long> serials, short fiscalYear = default);

    /// <summary>
    /// Every filter is optional; null serials or type codes apply no restriction.
    /// </summary>
    Task<IEnumerable<WareHouseDocumentHeaderLiteDto>> GetHeaderLiteAsync(IEnumerable<long>? serials = null, IEnumerable<int> documentTypeCodes = null, DateTime? fromDate = null, short fiscalYear = default);

    /// <summary>
    /// A stock transfer is stored as an out document and an in document, and each call returns the
    /// serial on the other side.
    /// </summary>
    Task<long> GetWareHouseTransferOutAsync(long inSerial);
    Task<long> GetWareHouseTransferInAsync(long outSerial);

    /// <summary>
    /// Link checks report whether stock documents still refer to a record before it is changed or
    /// removed.
    /// </summary>
    Task<bool> HasLinkDocumentTypeAsync(int documentTypeCode);
    Task<bool> HasLinkProductAsync(long productCode);
    Task<bool> HasLinkStoreAsync(long storeCode);
    Task<bool> HasLinkCorrespondentAsync(long correspondentCode);

    Task<IEnumerable<long>> GetReferencedDocumentsAsync(long serial);

    Task UnLinkAccDocumentAsync(IEnumerable<long> serials);

    /// <summary>
    /// Returns names of secondary units that documents still use but are missing from the new list.
    /// </summary>
    Task<IEnumerable<string>> GetLinkedDeletedProductSecondaryUnits(long productCode, IEnumerable<long> newSecondaryUnits);

    Task<IEnumerable<string>> GetLinkedDeletedProductProperties(long productCode, IEnumerable<long> newPropertiesCode);

    Task<string> GetLinkedProductTrackingState(long productCode);

    Task<bool> HasLinkedProductMainUnit(long productCode, long newUnitCode);

    /// <summary>
    /// Renumbers documents of the given types from fromDate, starting at startNumber.
    /// </summary>
    Task SortNumbers(long startNumber, DateTime fromDate, IEnumerable<int> documentTypeCodes);

    Task<ResultSet<SortedWareHouseDocument>> GetSortedDocuments(long startNumber, DateTime fromDate, IEnumerable<int> documentTypeCodes, string filter = null, string sort = null, int pageNo = 0);

    Task<LastCertainedWareHouseDocumentDto> GetLastCertainedDocumentAsync(DateTime? toDate, IEnumerable<int> documentTypeCodes);
}
