/*
 * Maintains treaty rows in the TreatyRow table, each tied to an insurance detail account through
 * TafsilCode. Reads use GetSql, which joins the detail account and its group. The base class
 * handles paging, filtering and the code/name list.
 */
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed class TreatyRowRepository(IConnectionContext connectionContext)
   : GenericRepository(connectionContext), ITreatyRowRepository
{
   public async Task InsertAsync(TreatyRow entity)
   {
      // Code is inserted exactly as supplied and no value is generated here, so handling of a
      // duplicate code is left to the database.
      var sql = @"INSERT INTO TreatyRow 
           (Code
           ,Name
           ,TafsilCode) 
     VALUES 
           (@Code
           ,@Name
           ,@InsuranceDetailAccountCode)";
       var parameter = new DynamicParameters(entity);
       // The Output binding copies @Code back into entity.Code after execution, and since the
       // batch never changes it, the entity keeps the code it was given.
       parameter.Output(entity, x => x.Code);
       await _connectionContext.ExecuteAsync(sql, parameter);
   }

   public async Task UpdateAsync(TreatyRow entity)
   {
      var sql = @"UPDATE TreatyRow 
   SET Name = @Name
      ,TafsilCode = @InsuranceDetailAccountCode
 WHERE Code = @Code";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task DeleteAsync(long code)
   {
      var sql = $"DELETE TreatyRow WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<TreatyRowDto?> GetAsync(long code)
   {
      // GetSql ends with WHERE 1=1, so the code filter is appended as an AND clause on a new line.
      var sql = $"{GetSql()}\r\nAND T.Code = {code}";
      return await _connectionContext.QueryFirstOrDefaultAsync<TreatyRowDto>(sql);     
   }

   public async Task<ResultSet<TreatyRowDto>> GetAllAsync(
      string? filter = null,
      string? sort = null,
      int pageNo = -1)
   {
      var sql = GetSql();
      return await GetAllAsync<TreatyRowDto>(sql, filter, pageNo, sort);
   }

   /// <summary>
   /// The base helpers build the sort from the selected code and the filter from the search text,
   /// and page 1 is always requested.
   /// </summary>
   public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
   {
      var sort = GetSortCombo(selectedCode);
      var filter = GetFilterCombo(search);

      var sql = "SELECT Code,Name FROM TreatyRow";

      return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
   }

   #region private method
   private string GetSql()
   {
      // LEFT JOINs keep treaty rows whose detail account or account group is missing, with null
      // names and ids in those columns.
      return @"SELECT T.Code
      ,T.Name
      ,InsuranceDetailAccountCode = TafsilCode
      ,InsuranceDetailAccountName = Tf.Name
      ,InsuranceDetailAccountId = Tf.Id
      ,InsuranceDetailAccountGroupCode = Tf.CodeMoain
      ,InsuranceDetailAccountGroupName = Mo.Name
  FROM TreatyRow T
  LEFT JOIN Tbltafzili Tf ON Tf.Code = T.TafsilCode
  LEFT JOIN Tblmoain Mo ON Mo.Code = Tf.CodeMoain
 WHERE 1=1";
   } 
   #endregion
}
