/*
 * Persists settlement types in Sl_PardakhtTypes and reads them back either as SettlementTypeDto
 * rows or as code/name pairs for selection lists. The entity's Name, Summary and TaxEquivalentCode
 * bind by name to the Name, Tozihat and CodeMoadelTax columns. GetSql has no WHERE clause, so
 * GetAsync appends its own, while the paged reads leave filtering to the inherited GetAllAsync
 * helper.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class SettlementTypeRepository : GenericRepository, ISettlementTypeRepository
{
    public SettlementTypeRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    #region CRUD
    public async Task InsertAsync(SettlementType entity)
    {
        // A Code of zero or less is replaced inside the batch by the current maximum plus one, for
        // example 8 when codes 1 to 7 exist and 1 on an empty table. The output binding copies it
        // back to entity.Code. A positive Code is inserted as given.
        var sql = @$"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Sl_PardakhtTypes ) " : "")}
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
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
            .Output<SettlementType>(entity, x => x.Code));
    }

    public async Task UpdateAsync(SettlementType entity)
    {
        var sql = @$"UPDATE Sl_PardakhtTypes 
   SET Name = @Name,  
       CodeMoadelTax = @TaxEquivalentCode,      
       Tozihat = @Summary    
 WHERE Code = {entity.Code}";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = @$" DELETE Sl_PardakhtTypes WHERE code = {code} ";
        await _connectionContext.ExecuteAsync(sql);
    }

    #endregion

    #region Select
    public async Task<SettlementTypeDto?> GetAsync(long code)
    {
        var sql = $@"{GetSql()}
 WHERE Code = {code}";
        return await _connectionContext.QueryFirstOrDefaultAsync<SettlementTypeDto>(sql);
    }

    public async Task<Application.Responses.ResultSet<SettlementTypeDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = 0)
    {
        // Name is the default order when the caller gives none.
        sort ??= "Name";
        var sql = GetSql();
        return await this.GetAllAsync<SettlementTypeDto>(sql, filter, pageNo, sort);
    }

    public async Task<Application.Responses.ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);
        var sql = GetSql();
        var selecetedColumn = "Code,Name";
        // Requests page 1 with only Code and Name selected; the sort and filter expressions come
        // from the inherited combo helpers built on the selected code and the search text.
        return await this.GetAllAsync<CodeNameModel>(sql!, filter, 1, sort, selecetedColumn);
    }

    #endregion
    /// <summary>
    /// TaxEquivalentName is always an empty string from this query.
    /// </summary>
    private static string GetSql() => @"SELECT Code
      ,Name
      ,TaxEquivalentCode = CodeMoadelTax
      ,Summary = Tozihat
      ,TaxEquivalentName = ''
  FROM Sl_PardakhtTypes ";
}
