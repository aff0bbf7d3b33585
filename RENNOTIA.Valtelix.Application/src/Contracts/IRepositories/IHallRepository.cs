/*
 * Declares persistence for restaurant halls and their tables. Hall and Hall_Table rows are written
 * through separate members, read back as DTOs, and looked up by hall or table code, with short
 * codes throughout.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories;
public interface IHallRepository
{
    Task InsertAsync(Hall entity);
    Task InsertTableAsync(Hall_Table entity);

    Task UpdateAsync(Hall entity);
    Task UpdateTableAsync(Hall_Table entity);

    Task DeleteAsync(short code);
    /// <summary>
    /// tableCode is optional, so the call can name one table of a hall or pass only the hall code.
    /// </summary>
    Task DeleteTableAsync(short hallCode, short? tableCode = null);

    Task<HallDto> GetAsync(short code);
    Task<IEnumerable<HallDto>> GetAllTableByHallCodeAsync(short? hallCode); 
    Task<IEnumerable<HallDto>> GetAllTableByTableCodeAsync(short? code);
    /// <summary>
    /// isActive has no default, so callers must pass it even though it is nullable.
    /// </summary>
    Task<ResultSet<HallHeaderDto>> GetAllAsync(bool? isActive, short? hallCode = null, long? userCode = null);
    Task<ResultSet<HallTableDto>> GetTablesAsync(short code); 
    Task<short> GetFreeTableCountAsync(short hallCode);
    
    Task<IEnumerable<HallSummaryDto>> GetAllSummaryAsync();
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null);

    Task<bool> IsEntityExistAsync(short code);
    Task<bool> HasLinkTableAsync(short code);

    Task<string> GetNameAsync(short code);
    Task<string> GetTableNameAsync(short tableCode);
    /// <summary>
    /// Looks up a hall code from a table code alone.
    /// </summary>
    Task<short> GetCodeByTableCodeAsync(short tableCode);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
