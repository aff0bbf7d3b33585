using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.UI.Dal;

/// <summary>
/// The data services' one way to the database: each call runs the given SQL on the given connection
/// through Utils.DataAccess. A connection that is already open is used and left open (so a caller can
/// share one connection and its transaction); a closed one is opened for the call and disposed after it.
/// Callers write either RepositoryServices.RunX(connection, ...) or connection.RunX(...).
/// </summary>
public static class RepositoryServices
{
    /// <summary>
    /// Rows of the query, each a name/value row (read with GetFieldValue).
    /// </summary>
    public static async Task<List<object>> RunGetTempDataSetAsync(this IDbConnection connection, string sqlCommand, object? sqlParam = null) =>
        await connection.GetTempDataSetAsync(sqlCommand, sqlParam);

    /// <summary>
    /// Rows of the query mapped onto T.
    /// </summary>
    public static async Task<List<T>> RunGetTempDataSetAsync<T>(this IDbConnection connection, string sqlCommand, object? sqlParam = null) =>
        await connection.GetTempDataSetAsync<T>(sqlCommand, sqlParam);

    /// <summary>
    /// One page (pageNo from 1) of the query mapped onto T, filtered and sorted as given; pageNo 0 gives every row.
    /// </summary>
    public static async Task<List<T>> RunGetTempDataSetAsync<T>(this IDbConnection connection, string sqlCommand, int pageNo, string? sort, string? filter, object? sqlParam = null) =>
        await connection.GetTempDataSetAsync<T>(sqlCommand, pageNo, sort, filter, "*", sqlParam);

    /// <summary>
    /// The first field of the first row (a count, a code, a setting's value).
    /// </summary>
    public static async Task<object> RunGetSqlResultAsync(this IDbConnection connection, string sqlCommand, object? sqlParam = null) =>
        await connection.GetSqlResultAsync(sqlCommand, sqlParam);

    /// <summary>
    /// Runs a command; returns the number of rows it touched.
    /// </summary>
    public static async Task<int> RunExecuteCommandAsync(this IDbConnection connection, string sqlCommand, object? sqlParam = null) =>
        await connection.ExecuteCommandAsync(sqlCommand, sqlParam);

    /// <summary>
    /// Runs a command; on a closed connection it runs inside a transaction of its own, on an open one inside
    /// whatever transaction the caller holds. Returns the number of rows it touched.
    /// </summary>
    public static async Task<int> RunExecuteCommandWithTranAsync(this IDbConnection connection, string sqlCommand, object? sqlParam = null) =>
        await connection.ExecuteCommandWithTranAsync(sqlCommand, sqlParam);
}
