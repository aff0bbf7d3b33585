/*
 * Reads and writes unit records in Kala_Unit, mapping the entity's Summary and TaxEquivalentCode
 * to the Tozihat and TaxEquivalent columns. It also serves paged and pick-list queries, a
 * name-uniqueness check, and the tax-equivalent list from V_Tax_Units. GetSql holds the shared
 * detail SELECT with its WHERE 1=1 tail, which GetAsync and GetAllAsync build on.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse
{
	internal sealed class UnitRepository : GenericRepository, IUnitRepository
	{
		public UnitRepository(IConnectionContext connectionContext) : base(connectionContext) { }

		public async Task InsertAsync(Unit entity)
		{
			// When Code is 0 or less, the next code is MAX+1 in the same batch. An empty table
			// gives 1, and a highest code of 7 gives 8. Otherwise the supplied code is inserted.
			var sql = $@"{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Kala_Unit) " : "")}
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

			// Code is bound as an output parameter, so the generated value is written back into
			// entity.Code.
			await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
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

		public async Task<UnitDto> GetAsync(long code)
		{
			// The AND is appended to GetSql's trailing WHERE 1=1.
			var sql = $@"{GetSql()}
AND T1.Code = {code}";
			return await _connectionContext.QueryFirstOrDefaultAsync<UnitDto>(sql);
		}

		public async Task<ResultSet<UnitDto>> GetAllAsync(string filter = default, string sort = default, int pageNo = default)
		{
			sort ??= "Code";
			var sql = GetSql();
			return await GetAllAsync<UnitDto>(sql, filter, pageNo, sort);
		}

		public async Task<ResultSet<UnitItemsDto>> GetItemsAsync(long? productCode = default, string search = null, string selectedCode = null, string sort = default)
		{
			// The sort comes only from selectedCode, with Name and Code as the desc and asc
			// columns; the incoming sort value is not used.
			sort = GetSortCombo(selectedCode, desc: "Name", asc: "Code");
			var filter = GetFilterCombo(search);

			var sql = @$"SELECT 
   Code,
   Name,
   DecimalCount = ISNULL(DecimalCount,0)
FROM Kala_Unit 
WHERE 1=1
{(productCode.HasValue ? $"AND Code IN (SELECT CodeUnit FROM LinkKala_Unit WHERE CodeKala = {productCode})" : "")}";
			// Always asks for page 1.
			return await GetAllAsync<UnitItemsDto>(sql, filter, 1, sort);
		}

		public async Task<IEnumerable<CodeNameModel>> GetMultipleAsync(params long[] code)
		{
			var sql = @$" 
                SELECT Code
                      ,Name
                  FROM Kala_Unit
                 WHERE Code IN ({code.Join()})
        ";

			return await _connectionContext.QueryAsync<CodeNameModel>(sql);
		}

		public async Task<bool> IsNameExistsAsync(string name, long? code = default)
		{
			var sql = $@"
                SELECT COUNT(*) 
                  FROM Kala_Unit
                 WHERE Name = @Name
                 {(code.HasValue ? $"AND Code <> {code}" : "")}
            ";
			// The name is bound as a parameter, not pasted into the SQL text.
			return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Name = name }) > 0;
		}

		public async Task<bool> CheckCodeExistsAsync(long code)
		{
			var sql = $"SELECT COUNT(*) FROM Kala_Unit WHERE Code = {code}";
			return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
		}

		public async Task<IEnumerable<CodeNameModel>> GetTaxEquivalents()
		{
			var sql = $"SELECT * FROM V_Tax_Units";
			// The view's columns are mapped to CodeNameModel by name.
			return await _connectionContext.QueryAsync<CodeNameModel>(sql);
		}


		//-------------------------------------------------- Private
		private static string GetSql()
		{
			// The LEFT JOIN keeps units that have no tax equivalent, leaving TaxEquivalentName
			// null. The aliases match the DTO's property names.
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

	}
}
