/*
 * Declares fiscal year writes keyed by a short code, together with reads, a paged list that can
 * name a database, a lookup list, existence and range checks, a count, the current code, a gap
 * read and a log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IFiscalYearRepository
{
    Task InsertAsync(FiscalYear entity);
    Task UpdateAsync(FiscalYear entity);
    Task DeleteAsync(short code);
    Task<FiscalYearDto?> GetAsync(short code);
    Task<ResultSet<FiscalYearDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1, string? databaseName = null);
    Task<ResultSet<FiscalYearItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null, string? sort = null);
    Task<bool> IsEntityExistsAsync(short code);
    /// <summary>
    /// Fiscal year codes are short, matching the short fiscalYear parameter used by the auto-print
    /// report contract.
    /// </summary>
    Task<bool> IsRangeExistsAsync(short code, DateTime fromDate, DateTime toDate);
    Task<int> GetCountAsync();
    Task<short> GetCurrentAsync();
    Task<FiscalYearGapDto?> GetGapAsync();
    Task InsertLogAsync(string description, string operationName, string keyValue);
}
