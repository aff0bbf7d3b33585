/*
 * Declares currency rate writes and reads, a paged list, a lookup by currency type and date, a
 * link check against currency types, and a log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface ICurrencyRateRepository
{
    Task InsertAsync(CurrencyRate entity);
    Task UpdateAsync(CurrencyRate entity);
    Task DeleteAsync(long code);
    Task<CurrencyRateDto> GetAsync(long code);
    Task<ResultSet<CurrencyRateDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    /// <summary>
    /// This read's result is nullable, whereas GetAsync by code declares a non-nullable result.
    /// </summary>
    Task<CurrencyRateDto?> GetByCurrencyAndDateAsync(long currencyTypeCode, DateTime date);
    Task<bool> HasLinkCurrencyTypeAsync(long currencyTypeCode);
    Task InsertLogAsync(string description, string operationName, string keyValue);
}
