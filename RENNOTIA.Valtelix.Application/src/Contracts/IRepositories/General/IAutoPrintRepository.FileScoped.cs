/*
 * Declares insert, update, delete and read operations for auto-print entries, with an optional
 * integer print type on the single and paged reads.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IAutoPrintRepository
{
    Task InsertAsync(AutoPrint entity);
    Task UpdateAsync(AutoPrint entity);
    Task DeleteAsync(long code);
    Task<AutoPrintDto?> GetAsync(long code, int? printType = null);
    Task<ResultSet<AutoPrintDto>> GetAllAsync(int? printType = null, string? filter = null, string? sort = null, int pageNo = -1);
    /// <summary>
    /// Printer codes are selected by the AutoPrintType enum rather than by the integer print type
    /// the reads use.
    /// </summary>
    Task<IEnumerable<int>> GetPrinterCodesAsync(AutoPrintType type);
}
