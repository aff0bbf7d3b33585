/*
 * Stores and queries rows of Trs_Hazineh_Daramad, where the Type column separates the kinds given
 * by CostIncomeCommandType. The constructor captures the current fiscal year once, and
 * GetItemsAsync uses it to drop subsidiary accounts deactivated by that year. Reads share GetSql,
 * which joins ledger, subsidiary-account and cash-flow names and can filter by type. The existence
 * checks return true when their COUNT is above zero.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.Persistence;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class CostIncomeTypeRepository : GenericRepository, ICostIncomeTypeRepository
{
    /// <summary>
    /// Read once at construction, so an instance keeps the year of the login it was built with.
    /// </summary>
    private readonly short _fiscalYear;
    public CostIncomeTypeRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext)
    {
        _fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
    }

    /// <summary>
    /// When entity.Id is zero or negative, Id becomes the highest Id plus one (12 gives 13). Code
    /// is taken from SCOPE_IDENTITY and written back to entity.Code through the output parameter.
    /// </summary>
    public async Task InsertAsync(CostIncomeType entity)
    {
        string sql =
$@"{(entity.Id <= 0 ? " SET @Id=(SELECT ISNULL(MAX(Id),0)+1 FROM Trs_Hazineh_Daramad ) " : "")} 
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

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// Matches on both Code and the entity's Type, so a row of another type is never changed. Type
    /// itself is not updated, but Id can be.
    /// </summary>
    public async Task UpdateAsync(CostIncomeType entity)
    {
        string sql =
$@"    UPDATE Trs_Hazineh_Daramad 
       SET Id = @Id
          ,Name = @Name
          ,CodeMoain = @SubsidiaryAccountCode
          ,CashFlowCode = @CashFlowCode
     WHERE Code = @Code 
       AND Type = {entity.Type}";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Deletes only when both code and type match.
    /// </summary>
    public async Task DeleteAsync(long code, CostIncomeCommandType type)
    {
        string sql = $"DELETE FROM Trs_Hazineh_Daramad WHERE Code = {code} AND Type = {(int)type}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// The Code condition follows GetSql's optional type filter, so a null type matches a row of
    /// any type.
    /// </summary>
    public async Task<CostIncomeTypeDto> GetAsync(long code, CostIncomeCommandType? type = null)
    {
        var sql = $"{GetSql(type)}\r\nAND Hd.Code = {code}";

        return await _connectionContext.QueryFirstOrDefaultAsync<CostIncomeTypeDto>(sql);
    }

    /// <summary>
    /// Defaults the sort to Code when the caller gives none.
    /// </summary>
    public async Task<ResultSet<CostIncomeTypeDto>> GetAllAsync(CostIncomeCommandType type, string filter = null, string sort = null, int pageNo = -1)
    {
        sort ??= "Code";
        
        var sql = GetSql(type);

        return await GetAllAsync<CostIncomeTypeDto>(sql: sql, filter: filter, pageNo: pageNo, sort: sort);
    }

    public async Task<ResultSet<CostIncomeTypeItemDto>> GetItemsAsync(
        CostIncomeCommandType type, 
        string search = null, 
        string selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode, "Name", "Code");
        var filter = GetFilterCombo(search, "Code", "Name");

        // Each HasLink flag is 1 when TblMoainShenavar has a row for this subsidiary account whose
        // CodeShenavar starts with 992, 990 or 991 respectively. A null DeActiveSalMali counts as
        // 999999 and is kept; with fiscal year 1402, a value of 1402 is excluded and 1403 is kept.
        // Accounts whose codekol starts with 99 are left out.
        string sql =
$@"SELECT Hd.Code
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

        return await GetAllAsync<CostIncomeTypeItemDto>(sql: sql, filter: filter, pageNo: 1, sort: sort);
    }

    /// <summary>
    /// True when any row has this code.
    /// </summary>
    public async Task<bool> IsEntityExistsAsync(long code, CostIncomeCommandType type)
    {
        var sql = 
$@"SELECT COUNT(*) 
  FROM Trs_Hazineh_Daramad 
 WHERE Code = {code}";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
    }

    /// <summary>
    /// True when a row of any type references the subsidiary account.
    /// </summary>
    public async Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode)
    {
        string sql = 
$@"
            SELECT COUNT(*) 
              FROM Trs_Hazineh_Daramad 
             WHERE CodeMoain = {subsidiaryAccountCode}
        ";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
    }

    /// <summary>
    /// When a code is given, that row is excluded, so an edited record does not clash with its own
    /// Id.
    /// </summary>
    public async Task<bool> IsIdExists(long id, long? code = null)
    {
        var sql =
$@"SELECT COUNT(*) 
  FROM Trs_Hazineh_Daramad
 WHERE Id = {id}
 {(code.HasValue ? $"AND Code <> {code}" : "")}";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
    }

    /// <summary>
    /// Only numeric Ids count. The result is the next free number, or 1 when there is no numeric
    /// Id.
    /// </summary>
    public async Task<long> GetMaxIdAsync()
    {
        var sql =
$@"SELECT ISNULL(MAX(CAST(dbo.GetNumeric(Id) AS bigint)),0)+1 
FROM Trs_Hazineh_Daramad
WHERE ISNUMERIC(Id) = 1";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// The left joins keep rows whose account or cash flow is missing, with null names. Callers
    /// rely on WHERE 1=1 to append AND conditions.
    /// </summary>
    private static string GetSql(CostIncomeCommandType? type = null)
    {
        return 
$@"SELECT HD.Code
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
