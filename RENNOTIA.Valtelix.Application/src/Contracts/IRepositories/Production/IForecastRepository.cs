/*
 * Declares storage for production forecasts and their cost rows. It has inserts and deletes for
 * both, and updates that attach supply, waste and production document serials for a fiscal year. A
 * bulk certained flag and DTO reads are also declared. Two price calculations take a product, an
 * optional property, a unit and a fiscal year, and return a decimal.
 */
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.ForecastAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;

public interface IForecastRepository
{
    Task InsertAsync(Forecast entity);

    Task InsertCostAsync(ForecastCost entity);

    Task DeleteAsync(long code);

    Task DeleteCostAsync(long forecastCode, long costCode);

    /// <summary>
    /// The supply and waste serial setters accept a null documentSerial, while
    /// UpdateProductionDocumentSerial requires a value.
    /// </summary>
    Task UpdateSupplyDocumentSerial(long code, short fiscalYear, long? documentSerial);

    Task UpdateWasteDocumentSerial(long code, short fiscalYear, long? documentSerial);

    Task UpdateProductionDocumentSerial(long code, short fiscalYear, long documentSerial);

    /// <summary>
    /// Takes one isCertained value together with a collection of forecast codes.
    /// </summary>
    Task UpdateCertainedStateAsync(bool isCertained, IEnumerable<long> codes);

    /// <summary>
    /// Identifies the cost row by forecast and cost codes, then takes the new cost type, amount and
    /// summary as separate values rather than an entity.
    /// </summary>
    Task UpdateCostAsync(long forecastCode, long costCode, long costTypeCode, decimal amount, string summary);

    Task<ForecastLiteDto> GetAsync(long code);

    Task<ResultSet<ForecastDto>> GetAllAsync(short fiscalYear, bool? hasRemained, long? productCode = null, long? productPropertyCode = null, string filter = null, string sort = null, int pageNo = -1);

    Task<ResultSet<ForecastCostDto>> GetAllCostAsync(long code, string filter = null, string sort = null, int pageNo = -1);

    Task<long> GetMaxCodeAsync();

    Task<decimal> CalculatePriceAvarageIn(long productCode, long? productPropertyCode, long unitCode, short fiscalYear);

    Task<decimal> CalculatePriceLastIn(long productCode, long? productPropertyCode, long unitCode, short fiscalYear);

    Task<bool> HasLinkFormulaAsync(long formulaSerial);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
