/*
 * Declares the asynchronous data-access surface that repositories use over a database connection.
 * Its signatures mirror Dapper's query, execute, multi-mapping and multiple-result methods, and
 * add stored-procedure, typed insert/update, delete and bulk-copy operations. Queries take raw SQL
 * and an optional parameter object.
 */
using System.Data;
using Dapper;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence;

public interface IConnectionContext
{
    Task<IEnumerable<T>> QueryAsync<T>(string sql, object? param = null);
    Task<T?> QueryFirstOrDefaultAsync<T>(string sql, object? param = null);
    /// <summary>
    /// timeOut, when given, is a command timeout for this call; null leaves the implementation's
    /// default.
    /// </summary>
    Task<int> ExecuteAsync(string sql, object? param = null, int? timeOut = null);
    Task<T?> ExecuteScalarAsync<T>(string sql, object? param = null);
    Task<T> QueryFirstAsync<T>(string sql, object? param = null);

    /// <summary>
    /// Multi-mapping: each result row is split into a TFirst and a TSecond at the column named in
    /// splitOn, and map combines them into one TReturn.
    /// </summary>
    Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TReturn>(
        string sql,
        Func<TFirst, TSecond, TReturn> map,
        string splitOn,
        object? param = null);

    Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TReturn>(
        string sql,
        Func<TFirst, TSecond, TThird, TReturn> map,
        string splitOn,
        object? param = null);
    Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TFourth, TReturn>(
        string sql,
        Func<TFirst, TSecond, TThird, TFourth, TReturn> map,
        string splitOn,
        object? param = null);
    Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TFourth, TFifth, TReturn>(
        string sql,
        Func<TFirst, TSecond, TThird, TFourth, TFifth, TReturn> map,
        string splitOn,
        object? param = null);
    /// <summary>
    /// Six-way variant; Sixth is the sixth type parameter despite its name, and splitOn lists the
    /// five split columns, comma-separated as Dapper expects.
    /// </summary>
    Task<IEnumerable<TReturn>> QueryAsync<TFirst, TSecond, TThird, TFourth, TFifth, Sixth, TReturn>(
        string sql,
        Func<TFirst, TSecond, TThird, TFourth, TFifth, Sixth, TReturn> map,
        string splitOn,
        object? param = null);
    /// <summary>
    /// Stored procedures are given by name rather than as SQL text, with parameters passed as
    /// name/value pairs.
    /// </summary>
    Task<IEnumerable<T>> QuerySpAsync<T>(string spName, Dictionary<string,object>? parameters = null);
    Task<int> ExecuteSpAsync(string spName, Dictionary<string, object>? parameters = null);
    Task<ResultSet<T>> QueryMultipleAsync<T>(string sql, object? param = null);
    /// <summary>
    /// Returns Dapper's GridReader; the caller reads each result set in order and should dispose
    /// the reader.
    /// </summary>
    Task<SqlMapper.GridReader> QueryMultipleDataAsync(string sql, object? param = null);
    Task<T?> QuerySingleOrDefaultAsync<T>(string sql, object? param = null);
    Task<int> InsertAsync<T>(string sql, object? param = null, int? timeOut = null, object? entity = null);
    Task<int> UpdateAsync<T>(string sql, object? param = null, int? timeOut = null, object? entity = null);
    /// <summary>
    /// Insert and update without a type write no change log; the repository writes its own log
    /// (BaseFactorRepository.InsertLogAsync, for example).
    /// </summary>
    Task<int> InsertAsync(string sql, object? param = null, int? timeOut = null);
    Task<int> UpdateAsync(string sql, object? param = null, int? timeOut = null);
    Task DeleteAsync<T>(string sql, object? param = null, int? timeOut = null);
    Task Delete2Async<T>(string sql, object? param = null, int? timeOut = null);
    Task BulkCopyAsync(DataTable table, string destinationTable);
}
