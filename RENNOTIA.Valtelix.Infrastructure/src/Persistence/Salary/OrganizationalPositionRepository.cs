/*
 * Stores and reads organizational positions, each call going straight through the shared
 * connection context. Reads return code and name pairs, and the list reads hand their SQL to the
 * base class for filtering, sorting and paging. An insert may take its code from the caller or
 * have one generated.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

/// <summary>
/// Organizational positions in HD_OrganizationalPosition, read back as code and name; wage rulings
/// point at them through their Position column.
/// </summary>
internal sealed class OrganizationalPositionRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext),
    IOrganizationalPositionRepository
{
    public async Task InsertAsync(OrganizationalPosition entity)
    {
        // When the entity's code is zero or less, the SQL first sets @Code to MAX(Code)+1 over the
        // table: 1 on an empty table, 8 when the highest code is 7. Otherwise the given code is
        // inserted as it is.
        var sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM HD_OrganizationalPosition ) " : "") +
                  """
                  INSERT INTO HD_OrganizationalPosition(
                     Code,
                     Name) 
                  VALUES (
                     @Code,
                     @Name)
                  """;

        // Code is an output parameter mapped back onto entity.Code, so after the insert the caller
        // sees the code that was generated.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(OrganizationalPosition entity)
    {
        // Only the name changes, since the code is the key. A code that matches no row updates
        // nothing.
        var sql = """
                  UPDATE HD_OrganizationalPosition
                  SET Name = @Name
                  WHERE Code = @Code
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(int code)
    {
        var sql = "DELETE FROM HD_OrganizationalPosition WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }

    /// <summary>
    /// Returns null when no position has this code.
    /// </summary>
    public async Task<CodeNameModel> GetAsync(int code)
    {
        var sql = "SELECT Code, Name FROM HD_OrganizationalPosition WHERE Code = @Code";

        return await _connectionContext.QueryFirstOrDefaultAsync<CodeNameModel>(sql, new { Code = code });
    }

    public async Task<ResultSet<CodeNameModel>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        const string sql = "SELECT Code, Name FROM HD_OrganizationalPosition";

        return await GetAllAsync<CodeNameModel>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        // The sort is built from selectedCode with Name as its default, and the filter from the
        // search text. Both go to the base query without a page number.
        var sorter = GetSortCombo(selectedCode, defaultSort: "Name");
        var filter = GetFilterCombo(search);

        const string sql = "SELECT Code, Name FROM HD_OrganizationalPosition";

        return await GetAllAsync<CodeNameModel>(sql, filter, sort: sorter);
    }

    /// <summary>
    /// 0 on an empty table.
    /// </summary>
    public async Task<int> GetMaxCodeAsync()
    {
        // Gives the highest stored code itself, not the next one, unlike the MAX+1 that
        // InsertAsync computes.
        const string sql = "SELECT ISNULL(MAX(Code),0) FROM HD_OrganizationalPosition";

        return await _connectionContext.ExecuteScalarAsync<int>(sql);
    }
}
