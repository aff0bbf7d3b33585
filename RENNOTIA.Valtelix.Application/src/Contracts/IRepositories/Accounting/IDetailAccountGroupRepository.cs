/*
 * Declares storage for detail account groups, with lists filtered by DetailAccountLevel and
 * lookups for count, max id, existence and duplicate names.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
public interface IDetailAccountGroupRepository
{
    Task InsertAsync(DetailAccountGroup entity);
    Task UpdateAsync(DetailAccountGroup entity);
    Task DeleteAsync(long code);

    Task<DetailAccountGroupDto> GetAsync(long code);
    /// <summary>
    /// level is required here but nullable in GetItemsAsync, which also defaults sort to Name and
    /// page to 1.
    /// </summary>
    Task<ResultSet<DetailAccountGroupDto>> GetAllAsync(DetailAccountLevel level, IEnumerable<long>? codes = null,
        string? filter = null, string? sort = null, int pageNo = -1);
    Task<ResultSet<DetailAccountGroupDto>> GetItemsAsync(DetailAccountLevel? level = null,
        string? search = null, string? selectedCode = null, string? sort = "Name", int? page = 1);

    Task<long> GetCountAsync();
    Task<string> GetMaxIdAsync(long levelCode);
    Task<bool> IsEntityExistsAsync(long code);
    /// <summary>
    /// code is nullable, so a name can be checked with no code.
    /// </summary>
    Task<bool> IsDuplicatedAsync(string name, long? code);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
