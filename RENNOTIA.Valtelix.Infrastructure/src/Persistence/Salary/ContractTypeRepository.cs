/*
 * Persists contract types in Hd_ContractTypes. InsertAsync either keeps a caller-supplied code or
 * computes the next one inside the SQL, then writes the final code back to the entity. New rows
 * get zero for every insurance/tax flag and TaxPercentOfTotal. UpdateAsync only rewrites Name,
 * IsHour and TaxEquivalentCode. Reads go through GetSql, which adds a translated label for
 * TaxEquivalentCode. GetItemsAsync serves code/name lists through the base class's sort and filter
 * helpers.
 */
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary
{
    internal sealed class ContractTypeRepository : GenericRepository, IContractTypeRepository
    {
        /// <summary>
        /// The translator is used only while GetSql builds the label literals.
        /// </summary>
        private ITranslate _translate;

        public ContractTypeRepository(IConnectionContext connectionContext, ITranslate translate)
            : base(connectionContext)
        {
            _translate = translate;
        }

        public async Task InsertAsync(ContractType entity)
        {
            // A Code of zero or less triggers the SET prefix, which assigns the next code as MAX +
            // 1. For example, if the highest code is 7 the new code is 8, and an empty table gives
            // 1. A positive Code is inserted as given.
            string sql = (entity.Code <= 0
                ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hd_ContractTypes ) "
                : "") + @"
INSERT INTO Hd_ContractTypes(
   Code,
   Name,
   HasPersonelInsur,
   HasEmployerInsur,
   HasUnemploymentInsur,
   HasTaxRate,
   TaxPercentOfTotal,
   IsHour,
   TaxEquivalentCode)
VALUES(
   @Code,
   @Name,
   0,
   0,
   0,
   0,
   0,
   @IsHour,
   @TaxEquivalentCode)";

            // The output binding copies @Code back into entity.Code, whether it was computed or
            // passed in.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
                .Output(entity, x => x.Code));
        }

        public async Task UpdateAsync(ContractType entity)
        {
            // The flag columns and TaxPercentOfTotal are left out, so they keep the zeros written
            // at insert.
            string sql = @"UPDATE Hd_ContractTypes
SET Name = @Name,
    IsHour = @IsHour,
    TaxEquivalentCode = @TaxEquivalentCode
WHERE Code = @Code";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }

        public async Task DeleteAsync(int code)
        {
            string sql = $"DELETE FROM Hd_ContractTypes WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<ContractTypeDto> GetAsync(int code)
        {
            string sql = GetSql(code);
            return await _connectionContext.QueryFirstOrDefaultAsync<ContractTypeDto>(sql);
        }

        public async Task<ResultSet<ContractTypeDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = 0)
        {
            string sql = GetSql();
            return await base.GetAllAsync<ContractTypeDto>(sql, filter, pageNo, sort);
        }

        public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null, string selectedCode = null)
        {
            // The selected code and the search text are turned into sort and filter strings over
            // Code and Name, and page 1 is always requested.
            string sort = GetSortCombo(selectedCode, "Name", "Code");
            string filter = GetFilterCombo(search, "Code", "Name");

            string sql = @"SELECT Code,Name FROM Hd_ContractTypes";
            return await this.GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
        }

        #region helper methods
        private string GetSql(int? code = null)
        {
            // Each TaxEquivalentCode from 1 to 5 gets a label that is translated when the SQL is
            // built and embedded as an N'' Unicode literal. Any other value gives NULL for
            // TaxEquivalentName, because the CASE has no ELSE.
            return
$@"SELECT 
   Code,
   Name,
   IsHour,
   TaxEquivalentCode,
   TaxEquivalentName = 
       CASE 
           WHEN TaxEquivalentCode = 1 THEN N'{_translate.GetValue("تمام وقت")}'
           WHEN TaxEquivalentCode = 2 THEN N'{_translate.GetValue("پاره وقت")}'
           WHEN TaxEquivalentCode = 3 THEN N'{_translate.GetValue("ساعتی")}'
           WHEN TaxEquivalentCode = 4 THEN N'{_translate.GetValue("پیمانی")}'
           WHEN TaxEquivalentCode = 5 THEN N'{_translate.GetValue("موقت")}'
       END
FROM Hd_ContractTypes
WHERE 1=1
   {(code.HasValue ? $"AND Code = {code}" : "")}";
        }
        #endregion
    }
}
