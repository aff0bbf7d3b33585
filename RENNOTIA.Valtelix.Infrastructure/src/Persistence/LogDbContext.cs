/*
 * Runs Dapper commands against the ValtelixPlus_Log database and opens a new connection for every
 * call. Create rebuilds the connection string from configuration through SetConnectionString and
 * hands it to DbConnectionFactory. Each query or execute method disposes its connection when it
 * returns, so the results it gives back must not still need it. The write methods all lead into
 * ExecuteAsync, and the stored-procedure methods share GetSpParameters. QueryMultipleDataAsync is
 * the one method that leaves its connection for the reader to close.
 */
using System.Data;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence;

/// <summary>
/// Connection context for the ValtelixPlus_Log database, built from the ConnectionSections
/// configuration entry.
/// </summary>
public class LogDbContext(IConfiguration configuration) : IConnectionContext
{
    private readonly IConfiguration _configuration = configuration;
    /// <summary>
    /// Holds the string built by the last SetConnectionString call, and stays null until Create or
    /// SetConnectionString has run.
    /// </summary>
    private string _connectionString = null!;

    public System.Data.Common.DbConnection Create()
    {
        // Configuration is read again on every call, so a changed ConnectionSections entry takes
        // effect on the next connection.
        SetConnectionString();
        return DbConnectionFactory.Create(_connectionString);
    }

    public async Task<int> ExecuteAsync(string sql, object? param = null, int? timeOut = null)
    {
        using var connection = Create();
        // A null timeOut leaves the command at the provider's default timeout, and the result is
        // the affected-row count.
        return await connection.ExecuteAsync(sql, param, commandTimeout: timeOut);
    }

    public async Task<T> ExecuteScalarAsync<T>(string sql, object? param = null)
    {
        using var connection = Create();
        // Returns the first column of the first row converted to T, for example the number from a
        // SELECT COUNT(*).
        return await connection.ExecuteScalarAsync<T>(sql, param);
    }

    public async Task<IEnumerable<T>> QueryAsync<T>(string sql, object? param = null)
    {
        using var connection = Create();
        return await connection.QueryAsync<T>(sql, param);
    }

    public async Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TReturn>(string sql, Func<TFirst, TSecond, TReturn> map,
        string splitOn, object? param = null)
    {
        using var connection = Create();
        // splitOn names the column at which Dapper starts filling the next type, and map combines
        // the objects read from each row into one TReturn. The wider overloads below repeat this
        // with more types.
        return await connection.QueryAsync(sql, map, param, splitOn: splitOn);
    }

    public async Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TReturn>(string sql,
        Func<TFirst, TSecond, TThird, TReturn> map, string splitOn, object? param = null)
    {
        using var connection = Create();
        return await connection.QueryAsync(sql, map, param, splitOn: splitOn);
    }

    public async Task<IEnumerable<TReturn>>
        QueryAsync<TFirst, TSecond, TThird, TFourth, TReturn>(string sql,
            Func<TFirst, TSecond, TThird, TFourth, TReturn> map, string splitOn, object? param = null)
    {
        using var connection = Create();
        return await connection.QueryAsync(sql, map, param, splitOn: splitOn);
    }

    public async Task<IEnumerable<TReturn>>
        QueryAsync<TFirst, TSecond, TThird, TFourth, TFifth, TReturn>(string sql,
            Func<TFirst, TSecond, TThird, TFourth, TFifth, TReturn> map, string splitOn, object? param = null)
    {
        using var connection = Create();
        return await connection.QueryAsync(sql, map, param, splitOn: splitOn);
    }

    public async Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TFourth, TFifth, Sixth, TReturn>(string sql,
        Func<TFirst, TSecond, TThird, TFourth, TFifth, Sixth, TReturn> map, string splitOn, object? param = null)
    {
        using var connection = Create();
        return await connection.QueryAsync(sql, map, param, splitOn: splitOn);
    }

    public async Task<T> QueryFirstAsync<T>(string sql, object? param = null)
    {
        using var connection = Create();
        // Throws when the query returns no rows, while QueryFirstOrDefaultAsync below returns
        // default(T) instead.
        return await connection.QueryFirstAsync<T>(sql, param);
    }

    public async Task<T> QueryFirstOrDefaultAsync<T>(string sql, object? param = null)
    {
        using var connection = Create();
        return await connection.QueryFirstOrDefaultAsync<T>(sql, param);
    }

    public async Task<ResultSet<T>> QueryMultipleAsync<T>(string sql, object? param = null)
    {
        using var connection = Create();
        // The batch must return a single int first and the rows second, because the count is read
        // before the rows.
        using var result = await connection.QueryMultipleAsync(sql, param);
        // Passing true buffers the rows, so Result stays readable after the reader and connection
        // are disposed on return.
        return new ResultSet<T>
        {
            RecordCount = await result.ReadFirstAsync<int>(),
            Result = await result.ReadAsync<T>(true),
        };
    }

    public async Task<T> QuerySingleOrDefaultAsync<T>(string sql, object? param = null)
    {
        using var connection = Create();
        // Returns default(T) when there are no rows, but throws when more than one row comes back.
        return await connection.QuerySingleOrDefaultAsync<T>(sql, param);
    }

    /// <summary>
    /// The stored-procedure variants take the procedure name and a name-to-value dictionary; a
    /// DataTable value goes as a table-valued parameter.
    /// </summary>
    public async Task<IEnumerable<T>> QuerySpAsync<T>(string spName, Dictionary<string, object>? parameters = null)
    {
        using var connection = Create();
        // CommandType.StoredProcedure makes spName the procedure name rather than SQL text.
        return await connection.QueryAsync<T>(spName, GetSpParameters(parameters), commandType: CommandType.StoredProcedure);
    }

    public async Task<int> ExecuteSpAsync(string spName, Dictionary<string, object>? parameters = null)
    {
        using var connection = Create();
        return await connection.ExecuteAsync(spName, GetSpParameters(parameters), commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// The connection stays open while the caller reads the grids, and is closed with the reader.
    /// </summary>
    public async Task<SqlMapper.GridReader> QueryMultipleDataAsync(string sql, object? param = null)
    {
        // Dapper opens a closed connection itself and then closes it with the reader.
        var connection = Create();
        // The GridReader is returned undisposed, and the caller must dispose it to release the
        // connection.
        return await connection.QueryMultipleAsync(sql, param);
    }

    /// <summary>
    /// The log database keeps no change log of its own, so insert, update and delete only run the
    /// statement; entity is not read.
    /// </summary>
    public async Task<int> InsertAsync<T>(string sql, object? param = null, int? timeOut = null, object? entity = null)
    {
        // Returns the affected-row count from ExecuteAsync, which the delete methods below
        // discard.
        return await ExecuteAsync(sql, param, timeOut);
    }

    public async Task<int> UpdateAsync<T>(string sql, object? param = null, int? timeOut = null, object? entity = null)
    {
        return await ExecuteAsync(sql, param, timeOut);
    }

    public async Task<int> InsertAsync(string sql, object? param = null, int? timeOut = null)
    {
        return await ExecuteAsync(sql, param, timeOut);
    }

    public async Task<int> UpdateAsync(string sql, object? param = null, int? timeOut = null)
    {
        return await ExecuteAsync(sql, param, timeOut);
    }

    public async Task DeleteAsync<T>(string sql, object? param = null, int? timeOut = null)
    {
        await ExecuteAsync(sql, param, timeOut);
    }

    public async Task Delete2Async<T>(string sql, object? param = null, int? timeOut = null)
    {
        await ExecuteAsync(sql, param, timeOut);
    }

    public async Task BulkCopyAsync(DataTable table, string destinationTable)
    {
        using var connection = Create();
        // The connection is opened here because it goes straight to
        // DbConnectionFactory.BulkCopyAsync rather than through Dapper.
        await connection.OpenAsync();
        await DbConnectionFactory.BulkCopyAsync(connection, null, table, destinationTable);
    }

    private static DynamicParameters GetSpParameters(Dictionary<string, object>? parameters)
    {
        var dynamicParameters = new DynamicParameters();
        // A null dictionary yields an empty parameter set, so the procedure runs with no
        // arguments.
        if (parameters != null)
        {
            foreach (var parameter in parameters)
            {
                // A DataTable value becomes a table-valued parameter. Any other value, such as an
                // int for @Id, is added as a plain parameter under the same key.
                if (parameter.Value is DataTable table)
                    dynamicParameters.Add(parameter.Key, table.AsTableValuedParameter());
                else
                    dynamicParameters.Add(parameter.Key, parameter.Value);
            }
        }
        return dynamicParameters;
    }

    /// <summary>
    /// Only the first ConnectionSections entry is read. The catalog is always ValtelixPlus_Log,
    /// whatever that entry names. If the section is missing, settings is null and indexing it
    /// throws; an empty list throws ArgumentOutOfRangeException.
    /// </summary>
    public void SetConnectionString()
    {
        var settings = _configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>();
        // The stored password goes through DecodeStringDotNet before it is placed in the string.
        var password = settings![0].Password.DecodeStringDotNet();
        // MultipleActiveResultSets=True lets more than one result set be active on a single
        // connection.
        _connectionString =
            $"Data Source={settings[0].Server};initial catalog=ValtelixPlus_Log;user id={settings[0].User};password={password};Application Name=سامانه ابری تحت وب قیاس;MultipleActiveResultSets=True";
    }
}
