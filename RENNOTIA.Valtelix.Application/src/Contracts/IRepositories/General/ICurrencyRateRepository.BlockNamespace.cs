/*
 * Currency rate contract: create, read, update and delete by long code, a paged listing, and a
 * nullable rate lookup for a currency type code on a DateTime. It also checks whether any rate
 * links to a currency type, and writes log entries.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
    public interface ICurrencyRateRepository
  {
    Task InsertAsync(CurrencyRate entity);
    Task UpdateAsync(CurrencyRate entity);
    Task DeleteAsync(long code);
    Task<CurrencyRateDto?> GetAsync(long code);
    Task<ResultSet<CurrencyRateDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<CurrencyRateDto?> GetByCurrencyAndDateAsync(long currencyTypeCode, DateTime date);
    Task<bool> HasLinkCurrencyTypeAsync(long currencyTypeCode);
    Task InsertLogAsync(string description, string operationName, string keyValue);
  }
}
