/*
 * Reads and writes HD_Education rows for EducationType entities, mapping the entity's
 * TaxEquivalentCode to the TaxCode column on writes and back again on reads. An insert can let SQL
 * pick the next code and hand it back to the entity through an output parameter. Single-row and
 * list reads share the SELECT text built by GetSql, and list and item reads go through the
 * inherited GetAllAsync.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed class EducationTypeRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext),
    IEducationTypeRepository
{
    public async Task InsertAsync(EducationType entity)
    {
        // A Code of zero or less makes the prefix set @Code to one past the current maximum before
        // inserting, so codes 1 to 4 give 5 and an empty table gives ISNULL(NULL,0)+1 = 1. A
        // positive Code is inserted as given.
        var sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM HD_Education ) " : "") +
                  """
                  INSERT INTO HD_Education(
                     Code,
                     Name,
                     TaxCode) 
                  VALUES (
                     @Code,
                     @Name,
                     @TaxEquivalentCode)
                  """;

        // Output on Code makes @Code an input/output parameter, so the code SQL chose is copied
        // back into entity.Code once the command runs.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(EducationType entity)
    {
        var sql = """
                  UPDATE HD_Education
                  SET Name = @Name,
                     TaxCode = @TaxEquivalentCode
                  WHERE Code = @Code
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(short code)
    {
        var sql = $"DELETE FROM HD_Education WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<EducationTypeDto> GetAsync(short code)
    {
        var sql = GetSql(code);

        // QueryFirstOrDefault gives the default value, null for a class, when no row has this
        // code.
        return await _connectionContext.QueryFirstOrDefaultAsync<EducationTypeDto>(sql);
    }

    public async Task<ResultSet<EducationTypeDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = GetSql();
        return await GetAllAsync<EducationTypeDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        // Filter and sort come from the inherited combo helpers, with Name as the fallback sort.
        // Only Code and Name are selected here rather than the full GetSql text.
        var sorter = GetSortCombo(selectedCode, defaultSort: "Name");
        var filter = GetFilterCombo(search);

        const string sql = "SELECT Code,Name FROM HD_Education";

        return await GetAllAsync<CodeNameModel>(sql, filter, sort: sorter);
    }


    public async Task<bool> IsEntityExistsAsync(short code)
    {
        var sql = $"SELECT COUNT(*) FROM HD_Education WHERE Code = {code}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// TaxEquivalentName gets a fixed label for each TaxCode from 1 to 7. Any other TaxCode gives
    /// NULL, because the CASE has no ELSE. WHERE 1=1 lets the optional AND Code= clause be appended
    /// or left out without touching the rest of the query.
    /// </summary>
    private string GetSql(short? code = null) => $"""
                                                  SELECT Code,
                                                     Name,
                                                     TaxEquivalentCode = TaxCode,
                                                     TaxEquivalentName = 
                                                         CASE 
                                                             WHEN TaxCode = 1 THEN N'زیر دیپلم'  
                                                             WHEN TaxCode = 2 THEN N'دیپلم'
                                                             WHEN TaxCode = 3 THEN N'فوق دیپلم'
                                                             WHEN TaxCode = 4 THEN N'کارشناس'
                                                             WHEN TaxCode = 5 THEN N'کارشناس ارشد'
                                                             WHEN TaxCode = 6 THEN N'دکتر'
                                                             WHEN TaxCode = 7 THEN N'فوق دکتر' 
                                                         END 
                                                  FROM HD_Education
                                                  WHERE 1=1
                                                  {(code != null? $"AND Code={code}" : "")}
                                                  """;
}
