using System.Data;
using System.Data.Common;
using Dapper;
using Microsoft.Data.SqlClient;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence;

/// <summary>
/// The one place the program makes its database connections: a SqlConnection, unless the setting
/// Configuration:DbProvider names another registered ADO.NET provider (DbProviderFactories).
/// </summary>
public static class DbConnectionFactory
{
    public static string? ProviderName { get; set; }

    public static DbConnection Create(string connectionString)
    {
        if (string.IsNullOrEmpty(ProviderName))
            return new SqlConnection(connectionString);
        var connection = DbProviderFactories.GetFactory(ProviderName).CreateConnection()!;
        connection.ConnectionString = connectionString;
        return connection;
    }

    /// <summary>
    /// SqlBulkCopy on a SqlConnection; on another provider the rows go in one INSERT each, their
    /// columns by position as SqlBulkCopy maps them.
    /// </summary>
    public static async Task BulkCopyAsync(IDbConnection connection, IDbTransaction? transaction, DataTable table, string destinationTable)
    {
        if (connection is SqlConnection sqlConnection)
        {
            using var bulk = new SqlBulkCopy(sqlConnection, SqlBulkCopyOptions.Default, transaction as SqlTransaction)
            {
                DestinationTableName = destinationTable
            };
            await bulk.WriteToServerAsync(table);
            return;
        }
        var sql = $"INSERT INTO {destinationTable} VALUES ({string.Join(", ", table.Columns.Cast<DataColumn>().Select((_, i) => "@p" + i))})";
        foreach (DataRow row in table.Rows)
        {
            var parameters = new DynamicParameters();
            for (var i = 0; i < table.Columns.Count; i++)
                parameters.Add("p" + i, row[i] is DBNull ? null : row[i]);
            await connection.ExecuteAsync(sql, parameters, transaction);
        }
    }
}
