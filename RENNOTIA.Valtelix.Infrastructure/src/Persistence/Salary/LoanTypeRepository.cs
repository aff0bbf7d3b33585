/*
 * Manages the LoanType lookup of codes and names, with one GetSql template shared by single-row,
 * list and item reads. An insert can have SQL assign the next code and return it to the entity.
 * GetMaxCodeAsync exposes that same next-code value before an insert.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;
internal sealed class LoanTypeRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), ILoanTypeRepository
{
    public async Task InsertAsync(LoanType entity)
    {
        // A Code of zero or less makes SQL set @Code to MAX(Code)+1, which the Output binding
        // returns into entity.Code. With codes 1, 2 and 5 the new code is 6.
        var sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM LoanType ) " : "") +
                  
                  """
                  INSERT INTO LoanType(
                     Code,
                     Name)
                  VALUES (
                     @Code,
                     @Name)
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(LoanType entity)
    {
        const string sql = """
                           UPDATE LoanType
                           SET Name = @Name
                           WHERE Code = @Code
                           """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(int code)
    {
        var sql = $"DELETE LoanType WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<CodeNameModel> GetAsync(int code)
    {
        var sql = GetSql(code);

        // Returns the default value, null for a class, when no loan type has this code.
        return await _connectionContext.QueryFirstOrDefaultAsync<CodeNameModel>(sql);
    }

    public async Task<ResultSet<CodeNameModel>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = GetSql();
        return await GetAllAsync<CodeNameModel>(sql, filter, pageNo,sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        var sorter = GetSortCombo(selectedCode, defaultSort: "Name");
        var filter = GetFilterCombo(search);

        var query = GetSql();

        return await GetAllAsync<CodeNameModel>(query, filter, sort: sorter);
    }

    /// <summary>
    /// Returns one past the highest code, or 1 on an empty table. This is the same value
    /// InsertAsync computes for a non-positive Code.
    /// </summary>
    public async Task<int> GetMaxCodeAsync()
    {
        const string sql = "SELECT ISNULL(MAX(Code),0)+1 FROM LoanType";
            
        return await _connectionContext.ExecuteScalarAsync<int>(sql);
    }

    /// <summary>
    /// Static because it uses no instance state. WHERE 1=1 lets the AND Code= filter be appended
    /// only for single-row reads, leaving list and item queries unfiltered here.
    /// </summary>
    private static string GetSql(int? code = null) => $"""
                                                       SELECT Code,
                                                          Name 
                                                       FROM LoanType
                                                       WHERE 1=1
                                                          {(code != null? $"AND Code={code}" : "")}
                                                       """;
}
