/*
 * Stores measurement units in the Kala_Unit table through Dapper. Insert assigns the next code
 * when none is given and writes it back through an output parameter. Reads share the base query in
 * GetSql, which adds the tax-equivalent name from V_Tax_Units and ends in WHERE 1=1, so callers
 * can append AND clauses. The listing and combo methods pass their SQL, filter, page and sort to
 * the base GetAllAsync.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class UnitRepository : GenericRepository, IUnitRepository
{
   #region Constructors

   public UnitRepository(IConnectionContext connectionContext)
      : base(connectionContext)
   {
   }

   #endregion

   #region Methods

   public async Task InsertAsync(Unit entity)
   {
      // A code of zero or less becomes MAX(Code)+1, or 1 on an empty table; a positive code is
      // kept.
      var sql = @$"{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Kala_Unit) " : "")}
INSERT INTO Kala_Unit(
   Code,
   Name,
   Tozihat,
   DecimalCount,
   TaxEquivalent) 
VALUES(
   @Code,
   @Name,
   @Summary,
   @DecimalCount,
   @TaxEquivalentCode) ";

      // The output mapping copies the generated code back into entity.Code.
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
                                                                  .Output(entity, x => x.Code));
   }

   public async Task UpdateAsync(Unit entity)
   {
      var sql = @"UPDATE Kala_Unit 
   SET Name = @Name
      ,Tozihat = @Summary
      ,DecimalCount  = @DecimalCount
      ,TaxEquivalent = @TaxEquivalentCode  
 WHERE Code = @Code ";

      await _connectionContext.ExecuteAsync(sql, entity);
   }

   public async Task DeleteAsync(long code)
   {
      var sql = $"DELETE Kala_Unit WHERE Code = {code}";

      await _connectionContext.ExecuteAsync(sql);
   }

   /// <summary>
   /// Appends the code filter to the shared query; returns null when no unit has that code.
   /// </summary>
   public async Task<UnitDto?> GetAsync(long code)
   {
      var sql = $@"{GetSql()}
AND T1.Code = {code}";

      return await _connectionContext.QueryFirstOrDefaultAsync<UnitDto>(sql);
   }

   public async Task<ResultSet<UnitDto>> GetAllAsync(string? filter = null,
                                                 string? sort = null, int pageNo = 0)
   {
      // Falls back to ordering by Code when the caller gives no sort.
      sort ??= "Code";

      var sql = GetSql();

      return await base.GetAllAsync<UnitDto>(sql, filter, pageNo, sort);
   }

   public async Task<ResultSet<UnitItemsDto>> GetItemsAsync(long? productCode = null,
                                                       string? search = null,
                                                       string? selectedCode = null,
                                                       string? sort = null)
   {
      // The sort argument is replaced by one built from selectedCode, and the filter comes from
      // the search text.
      sort = GetSortCombo(selectedCode);
      var filter = GetFilterCombo(search);

      // With a productCode, only units linked to that product in LinkKala_Unit are returned. A
      // null DecimalCount reads as 0.
      var sql = $@"SELECT 
   Code,
   Name,
   DecimalCount = ISNULL(DecimalCount,0)
FROM Kala_Unit 
WHERE 1=1
{(productCode != null ? $"AND Code IN (SELECT CodeUnit FROM LinkKala_Unit WHERE CodeKala = {productCode})" : "")}";

      // Always requests page 1.
      return await base.GetAllAsync<UnitItemsDto>(sql, filter, 1, sort);
   }

   public async Task<IEnumerable<CodeNameModel>> GetMultipleAsync(params long[] code)
   {
      // Codes are joined with commas into the IN list, so 3 and 5 give IN (3,5).
      var sql = $@" 
                SELECT Code
                      ,Name
                  FROM Kala_Unit
                 WHERE Code IN ({code.Join(",")})
        ";

      return await _connectionContext.QueryAsync<CodeNameModel>(sql);
   }

   public async Task<bool> IsNameExistsAsync(string name, long? code = null)
   {
      // When code is given, that unit is excluded, so a unit keeping its own name during an update
      // is not counted as a duplicate. The name is sent as a parameter.
      var sql = @$"
                SELECT COUNT(*) 
                  FROM Kala_Unit
                 WHERE Name = @Name
                 {(code != null ? $"AND Code <> {code}" : "")}
            ";

      return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Name = name }) > 0;
   }

   public async Task<bool> CheckCodeExistsAsync(long code)
   {
      var sql = $"SELECT COUNT(*) FROM Kala_Unit WHERE Code = {code}";
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   public async Task<IEnumerable<CodeNameModel>> GetTaxEquivalents()
   {
      // Maps every row of V_Tax_Units to code/name pairs.
      var sql = @"SELECT * FROM V_Tax_Units";

      return await _connectionContext.QueryAsync<CodeNameModel>(sql);
   }

   #region Private

   private static string GetSql()
   {
      // T2 is left-joined, so a unit with no matching tax equivalent still appears, with a null
      // TaxEquivalentName.
      return @"SELECT T1.Code
      ,T1.Name
      ,DecimalCount = ISNULL(T1.DecimalCount,0)
      ,Summary = T1.Tozihat
      ,TaxEquivalentCode = T1.TaxEquivalent
      ,TaxEquivalentName = T2.Name
  FROM Kala_Unit T1
  LEFT JOIN V_Tax_Units T2 ON T1.TaxEquivalent = T2.Code
  WHERE 1=1";
   }

   #endregion

   #endregion

}
