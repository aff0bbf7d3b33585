/*
 * Reads and writes HD_CostCenter rows for ServiceLocation entities through Dapper on the shared
 * connection context. New keys are the current maximum plus one, so an empty table yields 1. Every
 * read uses one SELECT from GetSql that joins city and account tables and turns State into a
 * translated label; GetAsync narrows it to one Code, while GetAllAsync passes it to the base class
 * with filter, sort and page.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using System.Data;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed class ServiceLocationRepository : GenericRepository, IServiceLocationRepository
{
    /// <summary>
    /// Supplies the StateName labels that GetSql writes into its SQL text.
    /// </summary>
    private ITranslate _translate;

    public ServiceLocationRepository(IConnectionContext connectionContext, ITranslate translate)
       : base(connectionContext)
    {
        _translate = translate;
    }

    public async Task InsertAsync(ServiceLocation entity)
    {
        // A Code or Id of zero or less is replaced inside the SQL by that column's maximum plus
        // one, so existing codes 3 and 7 give 8; positive values are inserted as given. Entity
        // properties map to differently named columns, such as DetailAccountCode to CodeTafzil and
        // CityCode to CityId.
        var sql = @$"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM HD_CostCenter ) " : "")}
{(entity.Id <= 0 ? " SET @Id = (SELECT ISNULL(MAX(Id),0)+1 FROM HD_CostCenter ) " : "")}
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

        var parameters = new DynamicParameters(entity);
        // After execution, the Code the SQL may have generated is copied back to entity.Code; Id
        // has no such mapping.
        parameters.Output(entity, x => x.Code);
        await _connectionContext.ExecuteAsync(sql, parameters);
    }

    public async Task UpdateAsync(ServiceLocation entity)
    {
        // Code selects the row and is not changed; every other column is overwritten from the
        // entity.
        var sql = @"UPDATE HD_CostCenter
SET    Name = @Name
      ,Id = @Id 
      ,CodeTafzil = @DetailAccountCode
      ,CityId = @CityCode
      ,Exemption = @Exemption
      ,TaxTafsilCode = @TaxDetailAccountCode
      ,State = @State
WHERE  Code = @Code";

        await _connectionContext.ExecuteAsync(sql, entity);
    }

    public async Task DeleteAsync(int code)
    {
        var sql = @$"DELETE FROM HD_CostCenter WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<ServiceLocationDto?> GetAsync(int code)
    {
        string sql = GetSql(code);
        return await _connectionContext.QueryFirstOrDefaultAsync<ServiceLocationDto>(sql);
    }

    public async Task<ResultSet<ServiceLocationDto>> GetAllAsync(string? filter = default, string? sort = null, int pageNo = 0)
    {
        string sql = GetSql();
        return await GetAllAsync<ServiceLocationDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        // Returns only Code and Name pairs; base helpers turn search and selectedCode into the
        // filter and sort text.
        var sortexpression = GetSortCombo(selectedCode, "Name", "Code");
        var whereCluase = GetFilterCombo(search, "Code", "Name");
        var sql = @$"SELECT Code,Name FROM HD_CostCenter";
        return await GetAllAsync<CodeNameModel>(sql, whereCluase, 1, sortexpression);
    }

    public async Task<int> GetMaxCodeAsync()
    {
        // Returns the next free code rather than the current maximum, using the same rule as
        // InsertAsync.
        var sql = @$"SELECT ISNULL(MAX(Code),0)+1 FROM HD_CostCenter ";
        return await _connectionContext.ExecuteScalarAsync<int>(sql);
    }

    public async Task<int> GetMaxIdAsync()
    {
        var sql = @$"SELECT ISNULL(MAX(Id),0)+1 FROM HD_CostCenter ";
        return await _connectionContext.ExecuteScalarAsync<int>(sql);
    }

    /// <summary>
    /// With no code the query returns every row; code 5 appends AND C.Code=5 after WHERE 1=1.
    /// </summary>
    private string GetSql(int? code = null)
    {
        // Columns are aliased to ServiceLocationDto property names. The LEFT JOINs keep rows whose
        // city or accounts have no match, leaving those names null. A State outside 1 to 3 gives a
        // null StateName. Quotes in translated labels are doubled so the text stays inside its N''
        // literal.
        return @$"SELECT C.Code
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
                       WHEN C.State = 1 THEN N'{_translate.GetValue("عادی")?.Replace("'", "''")}'
                       WHEN C.State = 2 THEN N'{_translate.GetValue("مناطق کمتر توسعه یافته")?.Replace("'", "''")}'
                       WHEN C.State = 3 THEN N'{_translate.GetValue("مناطق آزاد تجاری")?.Replace("'", "''")}'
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
}
