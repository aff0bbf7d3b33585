/*
 * Persists Sl_DefaultSummary rows and reads them back as code–name DTOs, either by code, as a
 * filtered page, by linked product, or flagged as general. Insert can generate the code, and
 * Dapper's Output mapping writes that code back onto the entity. UpdateIsGeneralAsync sets the
 * flag that GetGeneralAsync filters on.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DefaultSummary;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class DefaultSummaryRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IDefaultSummaryRepository
{
    public async Task InsertAsync(DefaultSummary entity)
    {
        // When Code is zero or negative, the prepended SET assigns the table's largest code plus
        // one. That gives 1 on an empty table and 8 after a maximum of 7. A positive Code is
        // inserted as given.
        string sql = (entity.Code <= 0 
                         ?  " SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Sl_DefaultSummary ) " 
                         : "")
                     + """

                       INSERT INTO Sl_DefaultSummary (
                          Code,
                          Name)
                       VALUES(
                          @Code,
                          @Name)
                       """;

        // Output registers Code as an output parameter and copies its final value back to
        // entity.Code after execution, so the caller sees any generated code.
        var parameters = new DynamicParameters(entity).Output(entity, x => x.Code);
        await _connectionContext.ExecuteAsync(sql, parameters);
    }

    public async Task UpdateAsync(DefaultSummary entity)
    {
        string sql =
            """
            UPDATE Sl_DefaultSummary 
            SET
               Name = @Name
            WHERE Code = @Code
            """;
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task UpdateIsGeneralAsync(short code, bool isGeneral)
    {
        // IsGeneral is stored as the integer from ToInt, and GetGeneralAsync later reads rows
        // where it equals 1.
        string sql = $"UPDATE Sl_DefaultSummary SET IsGeneral = {isGeneral.ToInt()} WHERE Code= {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteAsync(short code)
    {
        string sql = $"DELETE Sl_DefaultSummary WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<DefaultSummaryDto> GetAsync(short code)
    {
        string sql = $"SELECT * FROM Sl_DefaultSummary WHERE Code = {code}";

        return await _connectionContext.QueryFirstOrDefaultAsync<DefaultSummaryDto>(sql);
    }

    public async Task<ResultSet<ShortCodeNameDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        string sql = """
                     SELECT * FROM Sl_DefaultSummary
                     """;

        // The inherited GetAllAsync applies filter, sort and page number to this base query and
        // wraps the rows in a ResultSet.
        return await GetAllAsync<ShortCodeNameDto>(sql, filter, pageNo, sort);
    }

    public async Task<IEnumerable<ShortCodeNameDto>> GetByProductAsync(long productCode)
    {
        // The link table only joins products to summaries: T2.* returns just the summary columns,
        // once per matching link row.
        string sql = $"""
                      SELECT 
                         T2.*
                      FROM Sl_Product_DefaultSummary T1
                      INNER JOIN Sl_DefaultSummary T2 ON T1.DefaultSummaryCode = T2.Code
                      WHERE T1.ProductCode = {productCode}
                      """;

        return await _connectionContext.QueryAsync<ShortCodeNameDto>(sql);
    }

    public async Task<IEnumerable<ShortCodeNameDto>> GetGeneralAsync()
    {
        string sql = """
                     SELECT * FROM Sl_DefaultSummary WHERE IsGeneral = 1
                     """;

        return await _connectionContext.QueryAsync<ShortCodeNameDto>(sql);
    }
}
