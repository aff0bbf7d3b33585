/*
 * Reads accounting articles in TblDetail for one subsidiary account code (Moain_No) and relates
 * them to groups through TblTafzili. Three column pairs are checked: Hasab_No for detail accounts,
 * Mhazineh_NO for cost centers and Project_No for projects. For each kind, a Get method lists the
 * distinct groups (CodeMoain with its TblMoain name) that the articles reach. Its paired Is method
 * counts the joined rows and reports whether any exist. All queries run on the connection context
 * inherited from GenericRepository.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using Dapper;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class AccountingDocumentItemRepository : GenericRepository, IAccountingDocumentItemRepository
{
   #region constructors

   public AccountingDocumentItemRepository(IConnectionContext connectionContext)
      : base(connectionContext)
   {
   }

   #endregion

   #region  DetailAccountGroup

   public async Task<IEnumerable<DetailAccountGroupDto>> GetRelevantDetailAccountGroupAsync(long code, List<long> groupCodes)
   {
      // The inner query groups by CodeMoain and Name so that each group appears once. The NOT IN
      // filter is appended only when groupCodes has entries, because Dapper expands the list
      // parameter into a parenthesised value list. groupCodes itself must not be null, since
      // .Count is read before the query runs.
      string sql = $@"SELECT * 
  FROM (
         SELECT Tf.CodeMoain
               ,Gr.Name
           FROM TblDetail Dt 
          INNER JOIN TblTafzili Tf ON Tf.Code = Dt.Hasab_No
          INNER JOIN TblMoain Gr ON Gr.Code = Tf.CodeMoain
          WHERE Dt.Moain_No = @Code
          GROUP BY Tf.CodeMoain, Gr.Name 
       )T
{(groupCodes.Count > 0 ? "WHERE CodeMoain NOT IN @GroupCodes" : "")}";

      return await _connectionContext.QueryAsync<DetailAccountGroupDto>(sql, new { Code = code, GroupCodes = groupCodes });
   }

   /// <summary>
   /// True when any article of the subsidiary account carries a detail account.
   /// </summary>
   public async Task<bool> IsRelevantDetailAccountGroupAsync(long code)
   {
      // The inner join means an article counts only when Hasab_No matches a TblTafzili code.
      // Articles with no match do not count, so the method returns false for them.
      const string sql = @"SELECT COUNT(*)
  FROM TblDetail Dt 
 INNER JOIN TblTafzili Tf ON Tf.Code = Dt.Hasab_No
 WHERE Dt.Moain_No = @Code";

      return await _connectionContext.ExecuteScalarAsync<int>(sql, new { Code = code }) > 0;
   }

   #endregion

   #region  CostCenterAccountGroup

   public async Task<IEnumerable<DetailAccountGroupDto>> GetRelevantCostCenterAccountGroupAsync(long code, List<long> groupCodes)
   {
      // This is the same shape as the detail-account query, but the join is on Mhazineh_NO. Groups
      // already in groupCodes are left out only when that list is non-empty.
      string sql = $@"SELECT * 
  FROM (
         SELECT Tf.CodeMoain
               ,Gr.Name
           FROM TblDetail Dt 
          INNER JOIN TblTafzili Tf ON Tf.Code = Dt.Mhazineh_NO
          INNER JOIN TblMoain Gr ON Gr.Code = Tf.CodeMoain
          WHERE Dt.Moain_No = @Code
          GROUP BY Tf.CodeMoain, Gr.Name 
       )T
{(groupCodes.Count > 0 ? "WHERE CodeMoain NOT IN @GroupCodes" : "")}";

      return await _connectionContext.QueryAsync<DetailAccountGroupDto>(sql, new { Code = code, GroupCodes = groupCodes });
   }

   /// <summary>
   /// True when any article of the subsidiary account carries a cost center account.
   /// </summary>
   public async Task<bool> IsRelevantCostCenterAccountGroupAsync(long code)
   {
      // Only articles whose Mhazineh_NO matches a TblTafzili row are counted.
      const string sql = @"SELECT COUNT(*)
  FROM TblDetail Dt 
 INNER JOIN TblTafzili Tf ON Tf.Code = Dt.Mhazineh_NO
 WHERE Dt.Moain_No = @Code";

      return await _connectionContext.ExecuteScalarAsync<int>(sql, new { Code = code }) > 0;
   }

   #endregion

   #region ProjectAccountGroup

   public async Task<IEnumerable<DetailAccountGroupDto>> GetRelevantProjectAccountGroupAsync(long code, List<long> groupCodes)
   {
      // This is the same shape again, joined on Project_No, with the same conditional exclusion of
      // groupCodes.
      string sql = $@"SELECT * 
  FROM (
         SELECT Tf.CodeMoain
               ,Gr.Name
           FROM TblDetail Dt 
          INNER JOIN TblTafzili Tf ON Tf.Code = Dt.Project_No
          INNER JOIN TblMoain Gr ON Gr.Code = Tf.CodeMoain
          WHERE Dt.Moain_No = @Code
          GROUP BY Tf.CodeMoain, Gr.Name 
       )T
{(groupCodes.Count > 0 ? "WHERE CodeMoain NOT IN @GroupCodes" : "")}";

      return await _connectionContext.QueryAsync<DetailAccountGroupDto>(sql, new { Code = code, GroupCodes = groupCodes });
   }

   /// <summary>
   /// True when any article of the subsidiary account carries a project account.
   /// </summary>
   public async Task<bool> IsRelevantProjectAccountGroupAsync(long code)
   {
      // Only articles whose Project_No matches a TblTafzili row are counted.
      const string sql = @"SELECT COUNT(*)
  FROM TblDetail Dt 
 INNER JOIN TblTafzili Tf ON Tf.Code = Dt.Project_No
 WHERE Dt.Moain_No = @Code";

      return await _connectionContext.ExecuteScalarAsync<int>(sql, new { Code = code }) > 0;
   }

   #endregion
}
