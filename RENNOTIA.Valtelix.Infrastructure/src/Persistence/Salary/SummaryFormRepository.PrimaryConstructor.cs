/*
 * Persists summary forms as a header row in Hd_Summery plus one Hd_SummeryDetail row per linked
 * wage receipt. On insert the database assigns the header Code, and the items are then written
 * under it. Updates replace all items by deleting and re-inserting them, and deletes remove items
 * before the header. Reads go through GetSql, which joins a per-form receipt count, the treaty row
 * and the workshop. Separate methods link a form to an accounting document number and fiscal year,
 * or clear that link.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;
internal sealed class SummaryFormRepository(IConnectionContext connectionContext)
   : GenericRepository(connectionContext), ISummaryFormRepository
{

   public async Task InsertAsync(SummaryForm entity)
   {
      // State is always stored as 1 on insert. SCOPE_IDENTITY returns the identity generated by
      // this INSERT, and the Output binding copies it into entity.Code.
      var sql = @"INSERT INTO Hd_Summery(
   Name,
   YearMonth,
   State,
   [Description],
   SummeryType,
   WorkshopCode,
   TreatyRowCode)
VALUES(
   @Name,
   @YearMonth,
   1,
   @Summary,
   @Type,
   @WorkshopCode,
   @TreatyRowCode)
SET @Code = SCOPE_IDENTITY()";
      var parameters = new DynamicParameters(entity);
      parameters.Output(entity, x => x.Code);
      await _connectionContext.ExecuteAsync(sql, parameters);

      // Items are written after the header because they need the new entity.Code.
      await InsertSummaryFormItemAsync(entity.Items, entity.Code);
   }

   public async Task UpdateAsync(SummaryForm entity)
   {
      var sql = @"UPDATE Hd_Summery
SET Name = @Name,
   YearMonth = @YearMonth,
   [Description] = @Summary,
   SummeryType = @Type,
   TreatyRowCode = @TreatyRowCode,
   WorkshopCode = @WorkshopCode
WHERE Code = @Code";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

      // Items are replaced wholesale: every existing detail row for the form is deleted and then
      // entity.Items is inserted, so an empty Items leaves the form with no details.
      await DeleteSummaryFormItemAsync(entity.Code);
      await InsertSummaryFormItemAsync(entity.Items, entity.Code);
   }

   public async Task DeleteAsync(long code)
   {
      // Detail rows are deleted first so that no Hd_SummeryDetail row is left pointing at the
      // removed header.
      await DeleteSummaryFormItemAsync(code);
      var sql = $"DELETE FROM Hd_Summery WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<SummaryFormDetailDto> GetAsync(long code)
   {
      var sql = GetSql(code: code);
      // The header is null when the form is absent from GetSql's result, but the receipt codes are
      // still queried and returned.
      var summaryForm = await _connectionContext.QueryFirstOrDefaultAsync<SummaryFormDto>(sql);
      sql = $"SELECT CodeRecipt FROM Hd_SummeryDetail WHERE CodeSummery = {code}";
      var wageReceipts = await _connectionContext.QueryAsync<long>(sql);
      return new SummaryFormDetailDto
      {
         SummaryForm = summaryForm,
         WageReceipts = wageReceipts
      };
   }

   public async Task<ResultSet<SummaryFormDto>> GetAllAsync(DateTime fromDate, DateTime toDate,
                                            string? filter = null,
                                            string? sort = null,
                                            int pageNo = -1)
   {
      var sql = GetSql(fromDate, toDate);
      // Both dates are always passed, so both range clauses in GetSql are always active, bound
      // from this anonymous object.
      return await GetAllAsync<SummaryFormDto>(sql, filter, pageNo, sort, null, new { fromDate, toDate });
   }

   public async Task<long> GetMaxCodeAsync()
   {
      var sql = "SELECT ISNULL(MAX(Code),0)+1 FROM Hd_Summery ";
      return await _connectionContext.ExecuteScalarAsync<long>(sql);
   }

   public async Task<long> GetAccDocumentNumberAsync(long code)
   {
      var sql = $"SELECT CodeAccDoc FROM Hd_Summery WHERE Code={code}";
      return await _connectionContext.ExecuteScalarAsync<long>(sql);
   }

   public async Task<bool> HasLinkWageReceiptAsync(long wageReceiptCode)
   {
      var sql = $"SELECT COUNT(*) FROM Hd_SummeryDetail WHERE CodeRecipt = {wageReceiptCode}";
      // True when at least one summary detail row references the wage receipt.
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   public async Task UnLinkDocumentAsync(long documentNumber, short fiscalYear)
   {
      // Clears the link on every form tied to this document number in this fiscal year, not on a
      // single form.
      var sql = $@"UPDATE Hd_Summery 
SET CodeAccDoc = null, 
   SalMali = null
WHERE CodeAccDoc ={documentNumber}
   AND SalMali = {fiscalYear}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task SetLinkDocumentAsync(long code, long documentNumber, short fiscalYear)
   {
      var sql = $@"UPDATE Hd_Summery 
SET CodeAccDoc = {documentNumber},
   SalMali = {fiscalYear}
WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   #region private method
   private async Task InsertSummaryFormItemAsync(
      IEnumerable<SummaryFormItem> entity,
      long code)
   {
      var sql = $@"INSERT INTO Hd_SummeryDetail(
   CodeSummery,
   CodeRecipt,
   TotalPayment,
   Name,
   CodeWorkShop)
VALUES (
   {code},
   @WageReceiptCode,
   @TotalAmount,
   @PersonnelName,
   @WorkshopCode)";

      // Dapper runs the INSERT once per item in the sequence, binding each item's properties,
      // while the form code is fixed in the SQL text.
      await _connectionContext.ExecuteAsync(sql, entity);
   }

   private async Task DeleteSummaryFormItemAsync(long summaryFormCode)
   {
      var sql = $"DELETE FROM Hd_SummeryDetail WHERE CodeSummery = {summaryFormCode}";
      await _connectionContext.ExecuteAsync(sql);
   }

   /// <summary>
   /// YearMonth is read as six digits: 140203 becomes '1402/03/01', which dbo.GetEngDate converts
   /// before it is compared with the range. A null argument drops its clause.
   /// </summary>
   private string GetSql(DateTime? fromDate = null,
                        DateTime? toDate = null,
                        long? code = null)
   {
      // Because of the INNER JOIN on the per-form count, a form with no detail rows never appears
      // in these results. TypeName gives fixed labels for types 1 and 2 and an empty string for
      // any other type.
      return $@"SELECT 
   S.Code,
   S.Name,
   YearMonth,
   Summary = S.Description,
   AccDocumentNumber = CodeAccDoc,
   FiscalYear = SalMali,
   Type = SummeryType,
   ReceiptCount = Dt.ReceiptCount,
   TypeName = 
       CASE 
           WHEN SummeryType = 1 THEN N'بیمه'
           WHEN SummeryType = 2 THEN N'مالیات'
           ELSE ''
       END,  
   TreatyRowCode,
   TreatyRowName = Tr.Name,
   WorkshopCode,
   WorkshopName = W.Name
FROM Hd_Summery S
INNER JOIN (
   SELECT 
       CodeSummery,
       ReceiptCount = COUNT(*)
   FROM Hd_SummeryDetail
   GROUP By CodeSummery
   ) Dt ON Dt.CodeSummery = S.Code
LEFT JOIN TreatyRow Tr ON S.TreatyRowCode = Tr.Code  
LEFT JOIN HD_Workshop W ON S.WorkshopCode = W.Code
WHERE 1=1
   {(fromDate.HasValue ? "AND dbo.GetEngDate(SUBSTRING(cast(YearMonth as varchar),1,4)+'/'+SUBSTRING(cast(YearMonth as varchar),5,2)+'/01') >= @FromDate" : "")}
   {(toDate.HasValue ? "AND dbo.GetEngDate(SUBSTRING(cast(YearMonth as varchar),1,4)+'/'+SUBSTRING(cast(YearMonth as varchar),5,2)+'/01') <= @ToDate" : "")}
   {(code.HasValue ? $"AND S.Code={code}" : "")}";
   } 
#endregion
}
