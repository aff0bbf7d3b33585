/*
 * Maps settlement types to Sl_PardakhtTypes, storing Name, Summary and TaxEquivalentCode in Name,
 * Tozihat and CodeMoadelTax. Every read starts from one SELECT that aliases those columns back to
 * DTO names. That SELECT is then either filtered to a single Code or handed to the base class's
 * paged query with filter, page and sort.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class SettlementTypeRepository : GenericRepository, ISettlementTypeRepository
{
    public SettlementTypeRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task InsertAsync(SettlementType entity)
    {
        // When entity.Code is not positive, the batch first sets @Code to MAX(Code)+1, or 1 for an
        // empty table; the Output binding then writes the code used back to entity.Code, so it is
        // set on both paths.
        var sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Sl_PardakhtTypes ) " : "") + @"
INSERT INTO [Sl_PardakhtTypes]
            (Code      
            ,Name       
            ,Tozihat
            ,CodeMoadelTax)    
     VALUES
            (@Code   
            ,@Name      
            ,@Summary
            ,@TaxEquivalentCode)";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity,x => x.Code));
    }

    public async Task UpdateAsync(SettlementType entity)
    {
        // Code is formatted into the statement text, while the other columns are bound from the
        // entity's parameters.
        var sql = $@"UPDATE Sl_PardakhtTypes 
   SET Name = @Name,  
       CodeMoadelTax = @TaxEquivalentCode,      
       Tozihat = @Summary    
 WHERE Code = {entity.Code}";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $@" DELETE Sl_PardakhtTypes WHERE code = {code} ";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<SettlementTypeDto> GetAsync(long code)
    {
        var sql = $@"{GetSql()}
 WHERE Code = {code}";

        return await _connectionContext.QueryFirstOrDefaultAsync<SettlementTypeDto>(sql);
    }

    public async Task<ResultSet<SettlementTypeDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = 0)
    {
        // Without a caller-supplied sort, rows are ordered by Name.
        sort ??= "Name";
        var sql = GetSql();

        return await GetAllAsync<SettlementTypeDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null, string selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);
        var sql = $"{GetSql()}";
        var selectedColumns = "Code,Name";

        // Combo lookups request page 1 and only the Code and Name columns, with sort and filter
        // derived from the selected code and the search text.
        return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort, selectedColumns);
    }

    private static string GetSql()
    {
        return @"SELECT Code
      ,Name
      ,TaxEquivalentCode = CodeMoadelTax
      ,Summary = Tozihat
      ,TaxEquivalentName = ''
  FROM Sl_PardakhtTypes ";
    }
}
