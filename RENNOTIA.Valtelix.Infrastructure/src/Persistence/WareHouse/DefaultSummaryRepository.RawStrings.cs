/*
 * Stores and reads DefaultSummary rows in Sl_DefaultSummary through Dapper over the shared
 * connection context, and reads their links to products in Sl_Product_DefaultSummary. Writes pass
 * the entity itself as the parameter template, while key-only methods put the code or flag into
 * the SQL text. Listing goes through the base GetAllAsync, which receives the filter, page and
 * sort.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Contracts.Persistence.Services;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DefaultSummary;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class DefaultSummaryRepository(IConnectionContext connectionContext)
    : GenericRepository(connectionContext), IDefaultSummaryRepository
{
    public async Task InsertAsync(DefaultSummary entity)
    {
        // A Code of zero or less makes the batch pick the next code itself. If the highest stored
        // code is 7, @Code becomes 8; on an empty table ISNULL gives 0, so @Code becomes 1. A
        // positive Code is inserted as given.
        var sql = $"""
                   {(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Sl_DefaultSummary ) " : "")}
                   INSERT INTO Sl_DefaultSummary (
                      Code,
                      Name)
                   VALUES(
                      @Code,
                      @Name)
                   """;
        // Output registers Code as an output parameter, so after the command Dapper writes the
        // generated @Code back into entity.Code for the caller.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// Only Name is changed. Code selects the row, and IsGeneral is left to UpdateIsGeneralAsync.
    /// </summary>
    public async Task UpdateAsync(DefaultSummary entity)
    {
        const string sql = """
                           UPDATE Sl_DefaultSummary 
                           SET
                              Name = @Name
                           WHERE Code = @Code
                           """;
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task UpdateIsGeneralAsync(short code, bool isGeneral)
    {
        var sql = $"""
                   UPDATE Sl_DefaultSummary SET IsGeneral = {isGeneral.ToInt()} WHERE Code= {code}
                   """;
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteAsync(short code)
    {
        var sql = $"""
                   DELETE Sl_DefaultSummary WHERE Code = {code}
                   """;
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<DefaultSummaryDto?> GetAsync(short code)
    {
        var sql = $"""
                   SELECT * FROM Sl_DefaultSummary WHERE Code = {code}
                   """;
        return await _connectionContext.QueryFirstOrDefaultAsync<DefaultSummaryDto>(sql);
    }

    public async Task<ResultSet<ShortCodeNameDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        const string sql = """
                           SELECT * FROM Sl_DefaultSummary
                           """;

        return await GetAllAsync<ShortCodeNameDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Lists the summaries linked to one product by joining the link table to Sl_DefaultSummary. A
    /// product with no links yields an empty sequence.
    /// </summary>
    public async Task<IEnumerable<ShortCodeNameDto>> GetByProductAsync(long productCode)
    {
        var sql = $"""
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
        const string sql = """
                           SELECT * FROM Sl_DefaultSummary WHERE IsGeneral = 1
                           """;

        return await _connectionContext.QueryAsync<ShortCodeNameDto>(sql);
    }
}
