/*
 * Declares storage for production orders keyed by a long serial. Orders carry cost rows and links
 * to documents identified by a document serial and a fiscal year. Besides entity writes, there are
 * setters for the completed flag, the certained flag and the accounting document number. Reads
 * return headers, lite lists, document items by kind and paged details. A group of Has checks
 * returns booleans for one serial or for a linked forecast or document.
 */
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;

public interface IOrderRepository
{
    Task InsertAsync(Order entity);

    Task InsertCostAsync(OrderCost entity);

    /// <summary>
    /// A link is keyed by order serial, document serial and fiscal year plus a byte type.
    /// DeleteDocumentLinkAsync uses the same keys without the type.
    /// </summary>
    Task InsertDocumentLinkAsync(long orderSerial, long documentSerial, short fiscalYear, byte type);

    Task UpdateAsync(Order entity);

    Task UpdateCompletedStateAsync(long serial, bool isCompleted);

    Task UpdateCertainedStateAsync(long serial, bool isCertained);

    /// <summary>
    /// accDocumentNumber is nullable, so the setter accepts null.
    /// </summary>
    Task UpdateAccDocumentNumberAsync(long serial, long? accDocumentNumber);

    Task UpdateCostAsync(OrderCost entity);

    Task DeleteAsync(long serial);

    Task DeleteCostAsync(long orderSerial, long code);

    Task DeleteDocumentLinkAsync(long orderSerial, long documentSerial, short fiscalYear);

    Task<OrderHeaderDto> GetAsync(long serial);

    /// <summary>
    /// Takes a collection of serials, a required hasAccDocument flag and an optional fiscal year.
    /// </summary>
    Task<IEnumerable<OrderLiteDto>> GetLitesAsync(IEnumerable<long> serials, bool hasAccDocument, short? fiscalYear = null);

    Task<IEnumerable<OrderDocumentDto>> GetDocumentLinksAsync(long orderSerial);

    Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetProductionDocumentItemsAsync(long serial);

    Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetWasteDocumentItemsAsync(long serial);

    Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetSupplyDocumentItemsAsync(long serial);

    /// <summary>
    /// Only fiscalYear is required. The three nullable flags and the filter and sort strings
    /// default to null, and pageNo defaults to -1.
    /// </summary>
    Task<ResultSet<OrderDto>> GetAllAsync(short fiscalYear, bool? hasAccDocument = null, bool? isCertained = null, bool? isCompleted = null, string filter = null, string sort = null, int pageNo = -1);

    Task<ResultSet<OrderCostDto>> GetAllCostAsync(long orderSerial, string filter = null, string sort = null, int pageNo = -1);

    Task<ResultSet<OrderDetailGroupByTypeDto>> GetAllDetailGroupByTypeAsync(short fiscalYear, long? serial, string filter = null, string sort = null, int pageNo = -1);

    /// <summary>
    /// detailTypeCode and serial are nullable but positional, so they must be passed even when
    /// null.
    /// </summary>
    Task<ResultSet<OrderDetailDto>> GetAllDetailAsync(short fiscalYear, byte? detailTypeCode, long? serial, string filter = null, string sort = null, int pageNo = -1);

    Task<long> GetMaxNumberAsync();

    /// <summary>
    /// Each Has member answers yes or no for one order serial, except the last two, which take a
    /// forecast code and a document serial with fiscal year.
    /// </summary>
    Task<bool> HasCostAsync(long serial);

    Task<bool> HasSuppliesDocumentAsync(long serial);

    Task<bool> HasWastesDocumentAsync(long serial);

    Task<bool> HasProductionDocumentAsync(long serial);

    Task<bool> HasLinkForecastAsync(long forecastCode);

    Task<bool> HasLinkWareHouseDocumentAsync(long wareHouseDocumentSerial, short fiscalYear);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
