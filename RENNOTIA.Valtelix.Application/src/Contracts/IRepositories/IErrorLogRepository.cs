/*
 * Declares error-log queries: entries for one date and a count since a date.
 */
using RENNOTIA.Valtelix.Application.DTOs.ErrorLog;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories;

public interface IErrorLogRepository
{
    Task<IEnumerable<ErrorLogDto>> GetAllAsync(DateTime date);
    Task<int> GetCountAsync(DateTime fromDate);

}
