/*
 * Declares a write channel that runs raw SQL or bulk-updates from a DataTable through a temporary
 * table.
 */
using System.Data;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;

public interface IWebSessionWriteContext
{
    Task<int> ExecuteAsync(string sql, object? param = null);

    Task BulkUpdateWithTempTableAsync(DataTable table, string createTempTableSql, string updateSql);
}
