/*
 * Reads error records from the RecordLog table of the ValtelixPlus_Log database through the
 * injected connection context. The three-part table name lets the SQL run from any database on the
 * same server. One method lists a day's rows and the other counts rows from a given moment on.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.ErrorLog;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence;

internal sealed class ErrorLogRepository : GenericRepository, IErrorLogRepository
{
    private IConnectionContext _logDbContext;

    public ErrorLogRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
        _logDbContext = connectionContext;
    }

    public async Task<IEnumerable<ErrorLogDto>> GetAllAsync(DateTime date)
    {
        // Casting CreatedDate to date compares the day only, so rows at any hour of that day
        // match.
        const string sql = """
                           SELECT 
                              Description,
                              RequestUrl
                           FROM [ValtelixPlus_Log]..RecordLog
                           WHERE CAST(CreatedDate as date) = {0}
                           """;
        var query = string.Format(sql, date.GetSystemDateToSql());
        return await _logDbContext.QueryAsync<ErrorLogDto>(query);
    }

    public async Task<int> GetCountAsync(DateTime fromDate)
    {
        const string sql = """
                           SELECT COUNT(*) FROM [ValtelixPlus_Log]..RecordLog 
                           WHERE createdDate >= {0}
                           """;
        var query = string.Format(sql, fromDate.GetSystemDateToSql());
        return await _logDbContext.ExecuteScalarAsync<int>(query);
    }
}
