/*
 * Stores tax-rate tables in Hd_TaxRates and their bracket rows in Hd_TaxRatesDetail, linked by
 * CodeTaxRate. Each header write also handles the details: insert adds them once the header has
 * its code, update deletes and reinserts them, and delete removes them before the header. GetAsync
 * loads a header and then its details, while GetAllAsync returns headers only.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary
{
    internal sealed class TaxRateRepository : GenericRepository, ITaxRateRepository
    {
        public TaxRateRepository(IConnectionContext connectionContext) : base(connectionContext)
        {
        }

        public async Task InsertAsync(TaxRate entity)
        {
            // Code is always generated as the maximum plus one, whatever the entity holds. The
            // output mapping copies it back so InsertDetailAsync receives the new key.
            // RegDateLocal and Summary fill RegDate and Description.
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
            var parameters = new DynamicParameters(entity);
            parameters.Output(entity, x => x.Code);
            await _connectionContext.ExecuteAsync(sql, parameters);

            await InsertDetailAsync(entity.Details, entity.Code);
        }

        public async Task UpdateAsync(TaxRate entity)
        {
            var sql = @"UPDATE Hd_TaxRates 
   SET StartYearMonth = @StartYearMonth
      ,EndYearMonth = @EndYearMonth
      ,Description = @Summary 
 WHERE Code = @Code ";
            await _connectionContext.ExecuteAsync(sql, entity);

            // Details are replaced as a whole rather than matched one by one, so they get new
            // detail codes on every update; RegDate is never changed here.
            await DeleteDetailAsync(entity.Code);
            await InsertDetailAsync(entity.Details, entity.Code);
        }

        public async Task DeleteAsync(int code)
        {
            // Details are removed first so that no detail rows keep pointing at a deleted header.
            await DeleteDetailAsync(code);

            string sql = $"DELETE FROM HD_TaxRates WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<TaxRateDto?> GetAsync(int code)
        {
            var sql = @$"{GetSql()}
 WHERE Code={code}";
            var taxRate = await _connectionContext.QueryFirstOrDefaultAsync<TaxRateDto>(sql);

            // When the header is missing, no detail query runs and null is returned.
            if (taxRate != null)
                taxRate.Details = await GetTaxRateDetailAsync(code);
            return taxRate;
        }

        public async Task<ResultSet<TaxRateHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
        {
            var sql = GetSql();
            return await GetAllAsync<TaxRateHeaderDto>(sql, filter, pageNo, sort);
        }

        #region Private Methods

        private async Task InsertDetailAsync(IEnumerable<TaxRateDetail> entity, int code)
        {
            // The parent code is written into the SQL text, while each detail supplies FromAmount,
            // ToAmount and Rate. @Code is recomputed as the maximum plus one on each execution, so
            // after a maximum of 9 the details get 10, then 11.
            var sql = @$"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hd_TaxRatesDetail )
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
            string sql = $"DELETE Hd_TaxRatesDetail WHERE CodeTaxRate = {taxRateCode}";
            await _connectionContext.ExecuteAsync(sql);
        }

        private async Task<IEnumerable<TaxRateDetailDto>> GetTaxRateDetailAsync(int taxRateCode)
        {
            // The TaxRateCode alias maps the CodeTaxRate column onto the DTO property.
            var sql = @$"SELECT Code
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
            // The aliases reverse the insert mapping so results bind to the DTO properties;
            // GetAsync appends its own WHERE clause.
            return @"SELECT Code
      ,RegDateLocal = RegDate
      ,StartYearMonth
      ,EndYearMonth
      ,Summary = Description
  FROM HD_TaxRates";
        }
        #endregion
    }
}
