using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
    public interface IFiscalYearRepository
    {
        Task InsertAsync(FiscalYear entity);
        Task UpdateAsync(FiscalYear entity);
        /// <summary>
        /// Fiscal year codes are short here, where most General repositories use long.
        /// </summary>
        Task DeleteAsync(short code);
        Task<FiscalYearDto?> GetAsync(short code);
        Task<ResultSet<FiscalYearDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1, string? databaseName = null);
        Task<ResultSet<FiscalYearItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null,
            string? sort = null);
        Task<bool> IsEntityExistsAsync(short code);
        /// <summary>
        /// The range check takes the year's own code along with the date range.
        /// </summary>
        Task<bool> IsRangeExistsAsync(short code, DateTime fromDate, DateTime toDate);
        Task<int> GetCountAsync();
        /// <summary>
        /// Returns only the short code of the current year, not a DTO.
        /// </summary>
        Task<short> GetCurrentAsync();
        /// <summary>
        /// The gap result is nullable, so callers must handle null.
        /// </summary>
        Task<FiscalYearGapDto?> GetGapAsync();
        Task InsertLogAsync(string description, string operationName, string keyValue);
        /// <summary>
        /// True when any fiscal year meets the predicate (shop invoice validators ask for an
        /// active year of a given code); the predicate runs over the years as read.
        /// </summary>
        Task<bool> IsExiteAsync(Func<FiscalYearDto, bool> predicate, CancellationToken cancellationToken = default);
    }
}
