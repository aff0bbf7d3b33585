/*
 * Stores tax-rate periods in Hd_TaxRates, with their bracket rows in Hd_TaxRatesDetail linked by
 * CodeTaxRate. Header and bracket codes are generated in SQL as the current maximum plus one, and
 * the header code is copied back to the entity so the brackets can reference it. Updates and
 * deletes clear the brackets first, and updates then re-insert them, so the stored brackets match
 * the entity's Details. GetAsync loads the header through GetSql and then its brackets.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed class TaxRateRepository(IConnectionContext connectionContext)
   : GenericRepository(connectionContext), ITaxRateRepository
{
   public async Task InsertAsync(TaxRate entity)
   {
      // The next Code is computed inside the batch, giving 1 on an empty table, and the Output
      // binding below returns it to the entity.
      var sql = @"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hd_TaxRates )
INSERT INTO Hd_TaxRates 
           (Code
           ,RegDate
           ,StartYearMonth
           ,EndYearMonth
           ,Description) 
     VALUES 
           (@Code
           ,@RegDateLocal
           ,@StartYearMonth
           ,@EndYearMonth
           ,@Summary)";
      var parameter = new DynamicParameters(entity);
      parameter.Output(entity, x => x.Code);
      await _connectionContext.ExecuteAsync(sql, parameter);
      
      await InsertDetailAsync(entity.Details, entity.Code);
   }

   public async Task UpdateAsync(TaxRate entity)
   {
      // RegDate is left unchanged, and only the period and the description are updated.
      var sql = @"UPDATE Hd_TaxRates 
   SET StartYearMonth = @StartYearMonth
      ,EndYearMonth = @EndYearMonth
      ,Description = @Summary 
 WHERE Code = @Code ";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

      await DeleteDetailAsync(entity.Code);
      await InsertDetailAsync(entity.Details, entity.Code);
   }

   public async Task DeleteAsync(int code)
   {
      // Brackets are removed before the header so that none are left referring to the deleted
      // code.
      await DeleteDetailAsync(code);
      var sql = $"DELETE FROM HD_TaxRates WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
      
   }

   public async Task<TaxRateDto?> GetAsync(int code)
   {
      // GetSql has no WHERE clause, so the filter is appended after a line break.
      var sql = $"{GetSql()}\r\n WHERE Code={code}";
      var result = await _connectionContext.QueryFirstOrDefaultAsync<TaxRateDto>(sql);
      // Brackets are loaded only when the header exists, and a missing code returns null.
      if(result is not null)
         result.Details = await GetTaxRateDetailAsync(code);
      return result;      
   }

   public async Task<ResultSet<TaxRateHeaderDto>> GetAllAsync(
      string? filter = null,
      string? sort = null,
      int pageNo = -1)
   {
      var sql = GetSql();
      return await GetAllAsync<TaxRateHeaderDto>(sql, filter, pageNo, sort);
   }    

   #region private method
   private async Task InsertDetailAsync(
      IEnumerable<TaxRateDetail> entity,
      int code)
   {
      // Dapper executes this once per detail, and each run recomputes MAX+1. If the highest code
      // was 9, three brackets get 10, 11 and 12.
      var sql = $@"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hd_TaxRatesDetail )
INSERT INTO Hd_TaxRatesDetail
           (Code
           ,FromAmount
           ,ToAmount
           ,Rate
           ,CodeTaxRate) 
    VALUES (@Code
           ,@FromAmount
           ,@ToAmount
           ,@Rate
           ,{code})";
      
      await _connectionContext.ExecuteAsync(sql, entity);
   }

   private async Task DeleteDetailAsync(int taxRateCode)
   {
      var sql = $"DELETE Hd_TaxRatesDetail WHERE CodeTaxRate = {taxRateCode}";
      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task<IEnumerable<TaxRateDetailDto>> GetTaxRateDetailAsync(int taxRateCode)
   {
      var sql = $@"SELECT Code
      ,TaxRateCode = CodeTaxRate
      ,FromAmount
      ,ToAmount
      ,Rate 
  FROM Hd_TaxRatesDetail
 WHERE CodeTaxRate = {taxRateCode} ";
     return await _connectionContext.QueryAsync<TaxRateDetailDto>(sql);
   }

   private string GetSql()
   {
      return @"SELECT Code
      ,RegDateLocal = RegDate
      ,StartYearMonth
      ,EndYearMonth
      ,Summary = Description
  FROM HD_TaxRates";
   } 
   #endregion
}
