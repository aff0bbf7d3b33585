/*
 * Persists InsuranceJob entities in Hd_InsurJobs, where the entity's InsuranceCode is stored in
 * the CodeInsur column and read back under its own name. An insert can let SQL choose the next
 * code and return it through an output parameter. Updates and deletes work by code, and every read
 * is built from one GetSql template.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed class InsuranceJobRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext),
    IInsuranceJobRepository
{
    public async Task InsertAsync(InsuranceJob entity)
    {
        // A non-positive Code is replaced by MAX(Code)+1, or 1 when the table is empty. The Output
        // binding then writes it back to entity.Code. A positive Code is kept as given.
        var sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hd_InsurJobs ) " : "") +
                  """
                  INSERT INTO Hd_InsurJobs(
                     Code,
                     Name,
                     CodeInsur) 
                  VALUES (
                     @Code,
                     @Name,
                     @InsuranceCode)
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(InsuranceJob entity)
    {
        var sql = """
                  UPDATE Hd_InsurJobs
                  SET Name = @Name,
                     CodeInsur = @InsuranceCode
                  WHERE Code = @Code
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(int code)
    {
        var sql = $"DELETE FROM Hd_InsurJobs WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<InsuranceJobDto> GetAsync(int code)
    {
        var sql = GetSql(code);

        // Returns the default value, null for a class, when no job has this code.
        return await _connectionContext.QueryFirstOrDefaultAsync<InsuranceJobDto>(sql);
    }

    public async Task<ResultSet<InsuranceJobDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var  sql = GetSql();
        return await GetAllAsync<InsuranceJobDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        var sorter = GetSortCombo(selectedCode, defaultSort: "Name");
        var filter = GetFilterCombo(search);

        // The item list reuses the full SELECT, so InsuranceCode comes back alongside Code and
        // Name. Filter and sort come from the inherited combo helpers, with Name as the default
        // sort.
        var sql = GetSql();

        return await GetAllAsync<CodeNameModel>(sql, filter, sort: sorter);
    }

    public async Task<bool> IsEntityExistsAsync(int code)
    {
        var sql = $"SELECT COUNT(*) FROM Hd_InsurJobs WHERE Code = {code}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// WHERE 1=1 lets the AND Code= clause be added only when a code is given. GetAsync therefore
    /// reads one row and the list methods read all rows.
    /// </summary>
    private string GetSql(int? code = null) => $"""
                                                SELECT Code,
                                                   Name,
                                                   InsuranceCode = CodeInsur
                                                FROM Hd_InsurJobs 
                                                WHERE 1=1
                                                {(code != null? $"AND Code={code}" : "")}
                                                """;
}
