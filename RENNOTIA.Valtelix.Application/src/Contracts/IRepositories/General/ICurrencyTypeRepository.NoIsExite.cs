/*
 * Declares currency type writes and reads, a base-type read, a paged list, a lookup list, an
 * existence check and a log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface ICurrencyTypeRepository
{
    Task InsertAsync(CurrencyType entity);
    Task UpdateAsync(CurrencyType entity);
    Task DeleteAsync(long code);
    Task<CurrencyTypeDto> GetAsync(long code);
    /// <summary>
    /// databaseName defaults to null here, whereas several other contracts default it to an empty
    /// string.
    /// </summary>
    Task<CurrencyTypeDto?> GetBaseAsync(string? databaseName = null);
    Task<ResultSet<CurrencyTypeDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<ResultSet<CurrencyTypeItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null);
    Task<bool> IsEntityExistsAsync(long code);
    Task InsertLogAsync(string description, string operationName, string keyValue);
}
