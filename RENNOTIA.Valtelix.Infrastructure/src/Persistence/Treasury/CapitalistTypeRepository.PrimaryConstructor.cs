/*
 * Reads and writes the code/name rows of KHZ_Noee_Tankhahdar through Dapper on the connection from
 * GenericRepository. Inserts can have the database assign the next code, and the generated value
 * is written back to the entity. The single-row, paged-list and combo reads all build on the same
 * static query.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class CapitalistTypeRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext),ICapitalistTypeRepository
{
    public async Task InsertAsync(CapitalistType entity)
    {
        // A code of zero or less is replaced by the table maximum plus one, so an empty table
        // starts at 1. Output copies the resulting @Code back into entity.Code after execution.
        string cmdText = $"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_Noee_Tankhahdar ) " : "")}" +
            $"\r\nINSERT INTO KHZ_Noee_Tankhahdar(\r\n   Code,\r\n   Name) \r\nVALUES (\r\n   @Code,\r\n   @Name)";

        await _connectionContext.ExecuteAsync(cmdText, new DynamicParameters(entity)
            .Output(entity, x => x.Code));
    }
    public async Task UpdateAsync(CapitalistType entity)
    {
        string cmdText = "UPDATE KHZ_Noee_Tankhahdar SET\r\n   Name = @Name" +
            "\r\nWHERE Code = @Code";

        await _connectionContext.ExecuteAsync(cmdText, new DynamicParameters(entity));
    }
    public async Task DeleteAsync(long code)
    {
        string cmdText = $"DELETE KHZ_Noee_Tankhahdar WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(cmdText);
    }
    public async Task<CodeNameModel?> GetAsync(long code)
    {
        string cmdText = GetSql(code);
        return await _connectionContext.QueryFirstOrDefaultAsync<CodeNameModel>(cmdText);
    }
    public async Task<ResultSet<CodeNameModel>> GetAllAsync(string? filter = null
        , string? sort = null
        , int pageNo = 0)
    {
        sort = sort ?? "Code";
        string cmdText = GetSql();
        return await GetAllAsync<CodeNameModel>(cmdText, filter, pageNo, sort);
    }
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        // The combo list is sorted by Name, filtered by Code and Name, and requested as page 1
        // through the base GetAllAsync.
        string sort = GetSortCombo(selectedCode, "Name");
        string filter = GetFilterCombo(search, "Code", "Name");
        string cmdText = GetSql();
        return await GetAllAsync<CodeNameModel>(cmdText, filter, 1, sort);
    }
    private static string GetSql(long? code = null)
    {
        // WHERE 1=1 keeps the text valid whether or not the code condition is appended.
        return "SELECT \r\n   Code,\r\n   Name\r\nFROM KHZ_Noee_Tankhahdar \r\nWHERE 1=1\r\n" + (code.HasValue ? $"AND Code={code}" : "");
    }
}
