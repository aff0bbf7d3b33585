/*
 * Opens a new SQL Server connection for each write, choosing the server and database from
 * configuration and from the current login. ExecuteAsync runs one statement per connection.
 * BulkUpdateWithTempTableAsync keeps one connection open across creating a temp table, bulk
 * copying into it and running the update, because the temp table only exists on that connection.
 * The connection string is rebuilt on every call, so a change of login or configuration takes
 * effect on the next statement.
 */
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;
using Utils;
using System.Data;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Extended;

internal sealed class WebSessionWriteContext : IWebSessionWriteContext
{
    private readonly IConfiguration _configuration;
    private readonly ITokenHelper _tokenHelper;

    public WebSessionWriteContext(
        IConfiguration configuration,
        ITokenHelper tokenHelper)
    {
        _configuration = configuration;
        _tokenHelper = tokenHelper;
    }

    /// <summary>
    /// The connection is disposed only after the statement's task completes, because WithConnection
    /// awaits it inside its using scope.
    /// </summary>
    public Task<int> ExecuteAsync(string sql, object? param = null)
    {
        return WithConnection(conn => conn.ExecuteAsync(sql, param));
    }

    /// <summary>
    /// The bulk copy target is fixed as #SessionUpdates, so createTempTableSql must create a table
    /// of that name and updateSql must read from it.
    /// </summary>
    public async Task BulkUpdateWithTempTableAsync(
        DataTable table,
        string createTempTableSql,
        string updateSql)
    {
        await using var connection = CreateConnection();
        await connection.OpenAsync();

        // The table must exist before the copy and be filled before the update, so these three
        // awaits cannot be reordered.
        await connection.ExecuteAsync(createTempTableSql);

        await DbConnectionFactory.BulkCopyAsync(connection, null, table, "#SessionUpdates");
        await connection.ExecuteAsync(updateSql);
    }

    #region Private Helpers

    private async Task<T> WithConnection<T>(Func<System.Data.Common.DbConnection, Task<T>> action)
    {
        await using var connection = CreateConnection();
        await connection.OpenAsync();
        return await action(connection);
    }

    private System.Data.Common.DbConnection CreateConnection()
    {
        return DbConnectionFactory.Create(BuildConnectionString());
    }

    private string BuildConnectionString()
    {
        var configs = _configuration
            .GetSection("ConnectionSections")
            .Get<List<ConnectionSectionModel>>();

        // Without a login the first configured section is used, while ServerIndex 1 would pick the
        // second.
        int serverIndex = _tokenHelper.LoginInfo?.ConnectionSection?.ServerIndex ?? 0;
        var config = configs![serverIndex];

        // The configured password is stored encoded and is decoded here before use.
        string password = config.Password.DecodeStringDotNet();

        // IsCloud is compared to "true" ignoring case, and a missing value throws
        // NullReferenceException on Equals.
        bool isCloud = _configuration
            .GetSection("Configuration")
            .GetSection("IsCloud")
            .Value!
            .Equals("true", StringComparison.CurrentCultureIgnoreCase);

        // In cloud mode with a login, the database is "G" plus the LockSerial, so 1234 gives
        // G1234, matching the DbName values the session repository stores. An empty result falls
        // back to master.
        string database = _tokenHelper.LoginInfo != null && isCloud
            ? "G" + _tokenHelper.LoginInfo.LockSerial
            : config.Database!;

        if (string.IsNullOrEmpty(database))
            database = "master";

        return
            $"Data Source={config.Server};" +
            $"initial catalog={database};" +
            $"user id={config.User};" +
            $"password={password};" +
            $"Application Name=سامانه ابری تحت وب قیاس1;" +
            $"MultipleActiveResultSets=True;" +
            $"Max Pool Size=32767;" +
            $"trustServerCertificate=true;";
    }

    #endregion
}
