/*
 * Saves and reads the rows of Trs_Hazineh_Daramad, where a Type value splits them into the
 * commands' cost or income kinds. Reads add the subsidiary, ledger and cash-flow names. Each row
 * has two keys. Code is read back through SCOPE_IDENTITY after insert. Id can be numbered by
 * InsertAsync and is checked by IsIdExists and GetMaxIdAsync. The fiscal year is read once in the
 * constructor and used only to filter subsidiary accounts in GetItemsAsync. GetSql ends in WHERE
 * 1=1, so callers append AND conditions.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury
{
    internal sealed class CostIncomeTypeRepository : GenericRepository, ICostIncomeTypeRepository
    {
        private readonly short _fiscalYear;

        public CostIncomeTypeRepository(
            IConnectionContext connectionContext,
            ITokenHelper tokenHelper)
            : base(connectionContext)
        {
            // LoginInfo must be non-null when the repository is built. The year is converted by
            // ToShort, with -1 as its fallback argument.
            _fiscalYear = tokenHelper.LoginInfo.CurrentYear .ToShort(-1);
        }

        public async Task InsertAsync(CostIncomeType entity)
        {
            // When Id is zero or negative, Id becomes one more than the current maximum. For
            // example, a maximum of 7 gives 8, and an empty table gives 1. After the insert, @Code
            // receives the identity value of the new row.
            var sql = $@"{(entity.Id <= 0 ? @" SET @Id=(SELECT ISNULL(MAX(Id),0)+1 FROM Trs_Hazineh_Daramad ) " : "")} 
INSERT INTO Trs_Hazineh_Daramad (
   Id,
   Name,
   CodeMoain,
   Type,
   CashFlowCode) 
VALUES (
   @Id,
   @Name,
   @SubsidiaryAccountCode,
   @Type,
   @CashFlowCode)
SET @Code = SCOPE_IDENTITY()";

            // Output copies the identity value set into @Code back onto entity.Code once the batch
            // finishes.
            await _connectionContext.ExecuteAsync(sql, new global::Dapper.DynamicParameters(entity ).Output(entity , x=>x.Code));
        }
        public async Task UpdateAsync(CostIncomeType entity)
        {
            // Type appears only in the WHERE clause and is never set. An update therefore cannot
            // move a row to the other kind, and a Code whose row has a different Type updates
            // nothing.
            var sql = $@"    UPDATE Trs_Hazineh_Daramad 
       SET Id = @Id
          ,Name = @Name
          ,CodeMoain = @SubsidiaryAccountCode
          ,CashFlowCode = @CashFlowCode
     WHERE Code = @Code 
       AND Type = {entity.Type}";

            await _connectionContext.ExecuteAsync(sql, new global::Dapper.DynamicParameters(entity));
        }

        public async Task DeleteAsync(long code, CostIncomeCommandType type)
        {
            // The enum is cast to int so the row's numeric Type is matched.
            var sql = $"DELETE FROM Trs_Hazineh_Daramad WHERE Code = {code} AND Type = {(int)type}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<CostIncomeTypeDto> GetAsync(long code, CostIncomeCommandType? type = null)
        {
            // With type null, GetSql adds no Type condition, so a code is found whichever kind it
            // belongs to.
            var sql = $@"{GetSql(type)}
AND Hd.Code = {code}";

            return await _connectionContext.QueryFirstOrDefaultAsync<CostIncomeTypeDto>(sql);
        }

        public async Task<ResultSet<CostIncomeTypeDto>> GetAllAsync(
            CostIncomeCommandType type,
            string? filter = null,
            string? sort = null,
            int pageNo = -1)
        {
            sort ??= "Code";
            var sql = GetSql(type);

            return await GetAllAsync<CostIncomeTypeDto>(sql, filter, pageNo, sort);
        }

        public async Task<ResultSet<CostIncomeTypeItemDto>> GetItemsAsync(
            CostIncomeCommandType type,
            string? search = null,
            string? selectedCode = null)
        {
            var mainSortCombo = GetSortCombo(selectedCode, "Name", "Code");
            var mainFilterCombo = GetFilterCombo(search, "Code", "Name");

            // Each HasLink flag is 1 when the row's subsidiary account has a TblMoainShenavar
            // entry whose CodeShenavar starts with 992, 990 or 991 respectively. The INNER JOIN
            // keeps only rows of the requested Type whose account is active. An account is
            // excluded when its codekol starts with 99. It is also excluded when its
            // DeActiveSalMali is not greater than the fiscal year; a null DeActiveSalMali passes
            // through ISNULL. An account with DeActiveSalMali equal to the current year is
            // excluded.
            string sql = $@"SELECT Hd.Code
      ,Hd.Id
      ,Name = HD.name
      ,SubsidiaryAccountCode = HD.CodeMoain 
      ,HasLinkDetail = CASE 
                         WHEN EXISTS(
                                     SELECT Id 
                                       FROM TblMoainShenavar 
                                      WHERE LEFT(CodeShenavar,3) = 992 
                                        AND CodeMoain = Mo.Code 
                                    ) THEN 1
                        ELSE 0
                       END
      ,HasLinkProject = CASE 
                          WHEN EXISTS(
                                      SELECT Id 
                                        FROM TblMoainShenavar 
                                       WHERE LEFT(CodeShenavar,3) = 990 
                                         AND CodeMoain = Mo.Code 
                                     ) THEN 1
                          ELSE 0
                        END
      ,HasLinkCostCenter = CASE 
                             WHEN EXISTS(
                                         SELECT Id 
                                           FROM TblMoainShenavar 
                                          WHERE LEFT(CodeShenavar,3) = 991 
                                            AND CodeMoain = Mo.Code 
                                        ) THEN 1
                             ELSE 0
                           END
  FROM Tblmoain MO 
 INNER JOIN Trs_Hazineh_Daramad HD ON HD.CodeMoain = MO.Code And HD.Type={(int)type}
 WHERE MO.IsActive = 1 
   AND ISNULL(DeActiveSalMali,999999) > {_fiscalYear}
   AND LEFT(codekol,2)<>99 ";

            return await GetAllAsync<CostIncomeTypeItemDto>(sql, mainFilterCombo, 1, mainSortCombo);
        }

        public async Task<bool> IsEntityExistsAsync(long code, CostIncomeCommandType type)
        {
            var sql = $@"SELECT COUNT(*) 
  FROM Trs_Hazineh_Daramad 
 WHERE Code = {code}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }
        public async Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode)
        {
            // Returns true when any cost or income row of either Type references the subsidiary
            // account.
            var sql = $@"
            SELECT COUNT(*) 
              FROM Trs_Hazineh_Daramad 
             WHERE CodeMoain = {subsidiaryAccountCode}
        ";

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }
        public async Task<bool> IsIdExists(long id, long? code = null)
        {
            // Passing code excludes that row, so an update can keep its own Id without counting as
            // a duplicate.
            string sql = $@"SELECT COUNT(*) 
  FROM Trs_Hazineh_Daramad
 WHERE Id = {id}
 {(code.HasValue ? $"AND Code <> {code}" : "")}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        public async Task<long> GetMaxIdAsync()
        {
            // Only rows whose Id passes ISNUMERIC are counted. The result is one more than the
            // largest of them, or 1 when there are none. Ids "5", "12" and "A3" give 13.
            var sql = @"SELECT ISNULL(MAX(CAST(dbo.GetNumeric(Id) AS bigint)),0)+1 
FROM Trs_Hazineh_Daramad
WHERE ISNUMERIC(Id) = 1";

            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }

        /// <summary>
        /// GetSql is static because it uses no instance state. The LEFT JOINs keep rows whose
        /// account, ledger or cash flow is missing, with null names.
        /// </summary>
        static string GetSql(CostIncomeCommandType? type = null)
        {
            return $@"SELECT HD.Code
      ,HD.Id
      ,HD.Name
      ,LedgerAccountCode = MO.CodeKol 
      ,LedgerAccountName = KO.Name
      ,SubsidiaryAccountCode = HD.CodeMoain
      ,SubsidiaryAccountName = MO.Name
      ,Hd.CashFlowCode
      ,CashFlowName = C.Name
  FROM Trs_Hazineh_Daramad HD  
 LEFT JOIN Tblmoain MO ON MO.Code = HD.CodeMoain 
 LEFT JOIN Tblkol KO ON KO.Code = MO.CodeKol 
 LEFT JOIN Trs_CashFlow C ON C.Code = Hd.CashFlowCode
 WHERE 1=1
 {(type.HasValue ? $"AND Hd.Type = {(int)type.Value}" : "")}";
        }
    }
}
