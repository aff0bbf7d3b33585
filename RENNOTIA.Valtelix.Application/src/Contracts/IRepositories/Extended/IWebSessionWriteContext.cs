/*
 * Raw SQL write contract: run SQL with optional parameters, or bulk-update a DataTable using
 * temp-table and update SQL that the caller supplies.
 */
using System.Data;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended
{
  public interface IWebSessionWriteContext
  {
    Task<int> ExecuteAsync(string sql, object? param = null);
    Task BulkUpdateWithTempTableAsync(DataTable table, string createTempTableSql, string updateSql);
  }
}
