/*
 * Declares storage for production formulas keyed by a long serial. A formula has detail rows and
 * cost rows. Each part gets entity-based inserts and updates, deletes by serial plus child code,
 * and bulk deletes by serial alone. Reads return the header, paged supply, waste and cost lists,
 * and item lists for choosing formulas and products. Product-link checks are declared alongside
 * the log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;

public interface IFormulaRepository
{
    Task InsertAsync(Formula entity);

    Task InsertDetailAsync(FormulaDetail entity);

    Task InsertCostAsync(FormulaCost entity);

    Task UpdateAsync(Formula entity);

    Task UpdateDetailAsync(FormulaDetail entity);

    Task UpdateCostAsync(FormulaCost entity);

    Task DeleteAsync(long serial);

    Task DeleteDetailAsync(long serial, long detailCode);

    /// <summary>
    /// Takes an optional isWaste flag alongside the formula serial, unlike DeleteDetailAsync, which
    /// targets one detail code.
    /// </summary>
    Task DeleteAllDetailAsync(long serial, bool? isWaste = null);

    Task DeleteCostAsync(long serial, long costCode);

    Task DeleteAllCostAsync(long serial);

    Task<FormulaDto> GetAsync(long serial);

    /// <summary>
    /// Keyed by a detail code rather than by the formula serial, and returns a single supply DTO.
    /// </summary>
    Task<FormulaSupplyDto> GetSupplyAsync(long detailCode);

    Task<ResultSet<FormulaDto>> GetAllAsync(long? productCode, long? productPropertyCode, string filter = null, string sort = null, int pageNo = -1);

    Task<ResultSet<FormulaSupplyDto>> GetAllSupplyAsync(long serial);

    Task<ResultSet<FormulaWasteDto>> GetAllWasteAsync(long serial);

    Task<ResultSet<FormulaCostDto>> GetAllCostAsync(long serial);

    /// <summary>
    /// productCode is required here, while productPropertyCode, search and selectedCode are
    /// optional.
    /// </summary>
    Task<ResultSet<FormulaItemDto>> GetItemsAsync(long productCode, long? productPropertyCode, string search = null, string selectedCode = null);

    Task<ResultSet<FormulaProductDto>> GetProductItemsAsync(long? storeCode = null, string search = null, string selectedCode = null);

    /// <summary>
    /// Every filter except fiscalYear is optional, and documentItemCodes takes a collection of item
    /// codes.
    /// </summary>
    Task<ResultSet<FormulaDocumentItemDto>> GetAllOutDocumentItemAsync(short fiscalYear, long? storeCode = null, int? documentTypeCode = null, DateTime? fromDate = null, DateTime? toDate = null, IEnumerable<long> documentItemCodes = null);

    Task<long> GetMaxSerialAsync();

    Task InsertLogAsync(string description, string operationName, string keyValue);

    /// <summary>
    /// True when a formula header or detail row uses the product.
    /// </summary>
    Task<bool> HasLinkProductAsync(long productCode);

    /// <summary>
    /// Names of the product's units that formula headers still use but that are not in units.
    /// </summary>
    Task<IEnumerable<string>> GetLinkedDeletedProductUnits(long productCode, IEnumerable<long> units);

    /// <summary>
    /// The same check on formula detail rows.
    /// </summary>
    Task<IEnumerable<string>> GetDetailLinkedDeletedProductUnits(long productCode, IEnumerable<long> units);
}
