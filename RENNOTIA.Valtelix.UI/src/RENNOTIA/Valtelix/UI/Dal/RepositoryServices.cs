using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.UI.Dal;

/// <summary>
/// The data services' one way to the database: each call runs the given SQL on the given connection
/// through Utils.DataAccess. A connection that is already open is used and left open (so a caller can
/// share one connection and its transaction); a closed one is opened for the call and disposed after it.
/// </summary>
public static class RepositoryServices
{
    /// <summary>
    /// Rows of the query mapped onto T.
    /// </summary>
    public static async Task<List<T>> RunGetTempDataSetAsync<T>(this IDbConnection connection, string sqlCommand, object? sqlParam = null) =>
        await connection.GetTempDataSetAsync<T>(sqlCommand, sqlParam);

    /// <summary>
    /// Runs a command; on a closed connection it runs inside a transaction of its own, on an open one inside
    /// whatever transaction the caller holds. Returns the number of rows it touched.
    /// </summary>
    public static async Task<int> RunExecuteCommandWithTranAsync(this IDbConnection connection, string sqlCommand, object? sqlParam = null) =>
        await connection.ExecuteCommandWithTranAsync(sqlCommand, sqlParam);
}
