/*
 * Currency type contract: create, read, update and delete by long code, a paged listing, item
 * lookups by search text or selected code, an existence check by code, and log writes.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
  public interface ICurrencyTypeRepository
  {
    Task InsertAsync(CurrencyType entity);
    Task UpdateAsync(CurrencyType entity);
    Task DeleteAsync(long code);
    Task<CurrencyTypeDto?> GetAsync(long code);
    /// <summary>
    /// The base currency type is read as a nullable DTO, optionally from a database the caller
    /// names.
    /// </summary>
    Task<CurrencyTypeDto?> GetBaseAsync(string? databaseName = null);
    Task<ResultSet<CurrencyTypeDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<ResultSet<CurrencyTypeItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null);
    Task<bool> IsEntityExistsAsync(long code);
    Task InsertLogAsync(string description, string operationName, string keyValue);
    /// <summary>
    /// True when a currency type with the given DTO's Code exists (shop invoice validators pass
    /// only the code).
    /// </summary>
    Task<bool> IsExiteAsync(CurrencyTypeDto currencyType, CancellationToken cancellationToken = default);
  }
}
