/*
 * Reads and writes service locations in the HD_CostCenter table through the shared connection
 * context, with Dapper binding entity properties by name. Insert and update map properties such as
 * DetailAccountCode and CityCode onto the table's own column names, and Code is the key for every
 * lookup, update and delete. All reads share one joined query from GetSql whose aliases match the
 * DTO's property names. Paging, filtering and the code/name list are handled by the base
 * repository.
 */
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed class ServiceLocationRepository(IConnectionContext connectionContext, ITranslate translate)
   : GenericRepository(connectionContext), IServiceLocationRepository
{
   private readonly ITranslate _translate = translate;
   public async Task InsertAsync(ServiceLocation entity)
   {
      // When Code or Id is zero or negative, the batch first sets it to the table's highest value
      // plus one, so an empty table gives 1 and a table whose highest Code is 7 gives 8. Positive
      // values are inserted as given.
      var sql = $@"{(entity.Code<=0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM HD_CostCenter ) " : "" )}
{(entity.Id<=0 ? " SET @Id = (SELECT ISNULL(MAX(Id),0)+1 FROM HD_CostCenter ) " : "" )}
INSERT INTO HD_CostCenter
   (Code
   ,Name
   ,CodeTafzil
   ,Id
   ,CityId
   ,Exemption
   ,TaxTafsilCode
   ,State)
VALUES 
   (@Code
   ,@Name
   ,@DetailAccountCode
   ,@Id
   ,@CityCode
   ,@Exemption
   ,@TaxDetailAccountCode
   ,@State)";

      var parameter = new DynamicParameters(entity);
      // Marks Code as an output, so the value chosen by the SET above is written back to
      // entity.Code once the command completes. Id has no such binding.
      parameter.Output(entity, x => x.Code);
      await _connectionContext.ExecuteAsync(sql, parameter);
   }

   public async Task UpdateAsync(ServiceLocation entity)
   {
      // Rows are matched by Code, so Code itself cannot change here, while Id, city, accounts,
      // exemption and state are all overwritten.
      var sql = @"UPDATE HD_CostCenter
SET    Name = @Name
      ,Id = @Id 
      ,CodeTafzil = @DetailAccountCode
      ,CityId = @CityCode
      ,Exemption = @Exemption
      ,TaxTafsilCode = @TaxDetailAccountCode
      ,State = @State
WHERE  Code = @Code";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task DeleteAsync(int code)
   {
      var sql = $"DELETE FROM HD_CostCenter WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<ServiceLocationDto?> GetAsync(int code)
   {
      var sql = GetSql(code);
      // GetSql(code) appends an AND C.Code filter, and a code with no row yields null.
      return await _connectionContext.QueryFirstOrDefaultAsync<ServiceLocationDto>(sql);
   }

   public async Task<ResultSet<ServiceLocationDto>> GetAllAsync(
      string? filter = null,
      string? sort = null,
      int pageNo = 0)
   {
      var sql = GetSql();
      // The base GetAllAsync applies filtering, sorting and paging over the joined query, and
      // pageNo defaults to 0 here.
      return await GetAllAsync<ServiceLocationDto>(sql, filter, pageNo, sort);
   }

   public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
   {
      // The base helpers build the sort from the selected code and the filter from the search
      // text, and page 1 is always requested.
      var sort = GetSortCombo(selectedCode);
      var filter = GetFilterCombo(search);

      var sql = "SELECT Code,Name FROM HD_CostCenter";

      return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
   }

   public async Task<int> GetMaxCodeAsync()
   {
      // Returns the next free Code, which is the highest plus one or 1 on an empty table, not the
      // current maximum.
      var sql = "SELECT ISNULL(MAX(Code),0)+1 FROM HD_CostCenter ";
      return await _connectionContext.ExecuteScalarAsync<int>(sql);
   }

   public async Task<int> GetMaxIdAsync()
   {
      var sql = "SELECT ISNULL(MAX(Id),0)+1 FROM HD_CostCenter ";
      // Same rule as GetMaxCodeAsync, applied to Id.
      return await _connectionContext.ExecuteScalarAsync<int>(sql);
   }

   #region private method
   /// <summary>
   /// LEFT JOINs keep locations whose city or accounts have no match, leaving nulls in those
   /// columns. StateName maps State 1 to 3 to labels passed through _translate, and any other State
   /// gives NULL. WHERE 1=1 lets the optional code filter start with AND.
   /// </summary>
   private string GetSql(int? code = null)
   {
      return $@"SELECT C.Code
      ,C.Name
      ,C.Id
	   ,SubsidiaryAccountCode = Mo.Code
	   ,SubsidiaryAccountName = Mo.Name
      ,DetailAccountCode = C.CodeTafzil
	   ,DetailAccountName = Tf.Name
	   ,ProvinceCode = Ci.OstanCode
	   ,ProvinceName = Ci.Ostan
      ,CityCode = C.CityId 
	   ,CityName = Ci.Shahr
      ,Exemption
      ,TaxDetailAccountCode = TaxTafsilCode
      ,TaxDetailAccountName = Tf2.Name
      ,TaxDetailAccountId = Tf2.Id
      ,TaxDetailAccountGroupCode = Tf2.CodeMoain
      ,TaxDetailAccountGroupName = Mo2.Name
      ,C.State
      ,StateName = CASE 
                       WHEN C.State = 1 THEN N'{_translate.GetValue("عادی")}'
                       WHEN C.State = 2 THEN N'{_translate.GetValue("مناطق کمتر توسعه یافته")}'
                       WHEN C.State = 3 THEN N'{_translate.GetValue("مناطق آزاد تجاری")}'
                   END
FROM   HD_CostCenter C
LEFT JOIN ValtelixPlusExtDbApp..Gn_Shahr Ci ON C.CityId=Ci.ShahrCode
LEFT JOIN Tbltafzili Tf ON C.CodeTafzil = Tf.Code
LEFT JOIN Tbltafzili Tf2 ON Tf2.Code = C.TaxTafsilCode
LEFT JOIN VTblMoain Mo ON Tf.codemoain = Mo.Code
LEFT JOIN Tblmoain Mo2 ON Mo2.Code = Tf2.CodeMoain
WHERE  1=1
  {(code.HasValue ? $"AND C.Code={code}" : "")}";
   }
   #endregion
}
