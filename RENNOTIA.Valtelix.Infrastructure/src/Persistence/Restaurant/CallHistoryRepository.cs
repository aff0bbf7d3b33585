/*
 * Stores and reads call-history rows with Dapper, running every statement through one injected
 * connection context. Each method builds one of two SQL texts. With no database name it uses the
 * plain CallHistory table. Otherwise it uses the three-part name [db].dbo.CallHistory, so the same
 * code can reach another database on the server. The listing and search methods both return at
 * most 300 rows, newest first.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

public class CallHistoryRepository : ICallHistoryRepository
{
    /// <summary>
    /// Every query in this class runs through this one context; the class keeps no other state.
    /// </summary>
    private readonly IConnectionContext _connection;

    public CallHistoryRepository(IConnectionContext connectionContext)
    {
        _connection = connectionContext;
    }

    // INSERT
    public async Task<long> InsertAsync(CallHistoryModel call, string dbName = null)
    {
        string sql = "";
        // A null dbName means the connection's current database; any other value is placed inside
        // brackets as the database part of a three-part table name.
        if (dbName == null)
        {
            sql = @"INSERT INTO CallHistory
(
    Line,
    PhoneNumber,
    Status,
    DeviceId,
    [Timestamp],
    TimeShamsi
)
OUTPUT INSERTED.Id
VALUES
(
    @Line,
    @PhoneNumber,
    @Status,
    @DeviceId,
    @Timestamp,
    @TimeShamsi
);";
        }
        else
        {
            // Replace doubles each closing bracket, so a name like a]b becomes [a]]b] and stays
            // inside one bracketed identifier.
            sql = @$"INSERT INTO [{dbName.Replace("]", "]]")}].dbo.CallHistory
(
    Line,
    PhoneNumber,
    Status,
    DeviceId,
    [Timestamp],
    TimeShamsi
)
OUTPUT INSERTED.Id
VALUES
(
    @Line,
    @PhoneNumber,
    @Status,
    @DeviceId,
    @Timestamp,
    @TimeShamsi
);";
        }
        // OUTPUT INSERTED.Id returns the new row's identity as a single value, read here as long;
        // Dapper fills @Line through @TimeShamsi from the matching properties of call.
        return await _connection
            .ExecuteScalarAsync<long>(sql, call);
    }

    // DELETE
    public async Task<bool> DeleteAsync(
        long id, string dbName = null)
    {
        string sql;
        if (dbName == null)
        {
            sql = @"DELETE FROM CallHistory
WHERE Id = @Id";
        }
        else
        {
            sql = @$"DELETE FROM [{dbName.Replace("]", "]]")}].dbo.CallHistory
WHERE Id = @Id";
        }
        // The result is true when at least one row was removed, and false when no row has this id.
        int affected =
            await _connection.ExecuteAsync(sql, new { Id = id });

        return affected > 0;
    }

    // GET BY ID
    public async Task<CallHistoryModel?> GetByIdAsync(long id, string dbName = null)
    {
        string sql;
        if (dbName == null)
        {
            sql = @"SELECT
    Id,
    Line,
    PhoneNumber,
    Status,
    DeviceId,
    [Timestamp],
    TimeShamsi
FROM CallHistory
WHERE Id = @Id";
        }
        else
        {
            sql = @$"SELECT
    Id,
    Line,
    PhoneNumber,
    Status,
    DeviceId,
    [Timestamp],
    TimeShamsi
FROM [{dbName.Replace("]", "]]")}].dbo.CallHistory
WHERE Id = @Id";
        }
        // Returns null when no row matches the id.
        return await _connection
            .QueryFirstOrDefaultAsync<CallHistoryModel>(sql, new { Id = id });
    }

    // GET ALL
    public async Task<IEnumerable<CallHistoryModel>> GetAllAsync(string dbName = null)
    {
        string sql;

        if (dbName == null)
        {
            // TOP 300 with ORDER BY [Timestamp] DESC yields the 300 most recent calls, so older
            // rows cannot be reached through this method.
            sql = @"SELECT
    TOP 300
    Id,
    Line,
    PhoneNumber,
    Status,
    DeviceId,
    [Timestamp],
    TimeShamsi
FROM CallHistory
ORDER BY [Timestamp] DESC";
        }
        else
        {
            sql = @$"SELECT
    TOP 300
    Id,
    Line,
    PhoneNumber,
    Status,
    DeviceId,
    [Timestamp],
    TimeShamsi
FROM [{dbName.Replace("]", "]]")}].dbo.CallHistory
ORDER BY [Timestamp] DESC";
        }

        return await _connection.QueryAsync<CallHistoryModel>(sql);
    }

    // ADVANCED SEARCH
    public async Task<IEnumerable<CallHistoryModel>> GetAsync(
        string dbName = null,
        int? line = null,
        string? phoneNumber = null,
        CallStatus? status = null,
        int? deviceId = null,
        DateTime? from = null,
        DateTime? to = null)
    {
        string sql;

        if (dbName == null)
        {
            // Each filter has the form "@X IS NULL OR column = @X", so a null argument switches
            // that condition off; with every argument null this matches GetAllAsync. Both From and
            // To bounds are inclusive.
            sql =
@"SELECT
    TOP 300
    Id,
    Line,
    PhoneNumber,
    Status,
    DeviceId,
    [Timestamp],
    TimeShamsi
FROM CallHistory
WHERE
    (@Line IS NULL OR Line = @Line)
    AND (@PhoneNumber IS NULL OR PhoneNumber = @PhoneNumber)
    AND (@Status IS NULL OR Status = @Status)
    AND (@DeviceId IS NULL OR DeviceId = @DeviceId)
    AND (@From IS NULL OR [Timestamp] >= @From)
    AND (@To IS NULL OR [Timestamp] <= @To)
ORDER BY [Timestamp] DESC";
        }
        else
        {
            sql = @$"SELECT
    TOP 300
    Id,
    Line,
    PhoneNumber,
    Status,
    DeviceId,
    [Timestamp],
    TimeShamsi
FROM [{dbName.Replace("]", "]]")}].dbo.CallHistory
WHERE
    (@Line IS NULL OR Line = @Line)
    AND (@PhoneNumber IS NULL OR PhoneNumber = @PhoneNumber)
    AND (@Status IS NULL OR Status = @Status)
    AND (@DeviceId IS NULL OR DeviceId = @DeviceId)
    AND (@From IS NULL OR [Timestamp] >= @From)
    AND (@To IS NULL OR [Timestamp] <= @To)
ORDER BY [Timestamp] DESC";
        }

        // The enum is cast to byte? so Status is sent as a number; a null status stays null and
        // disables its filter.
        return await _connection.QueryAsync<CallHistoryModel>(
            sql,
            new
            {
                Line = line,
                PhoneNumber = phoneNumber,
                Status = (byte?)status,
                DeviceId = deviceId,
                From = from,
                To = to
            }
        );
    }
}
