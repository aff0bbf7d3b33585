/*
 * Stores account groups in Hesab_Groups and builds their turnover report, using Dapper on the
 * shared connection context. Inserts and updates bind the entity's properties as parameters, while
 * codes for lookups are written into the SQL text. GetMaxCodeAsync reads the configured group-code
 * length from the login, and InsertLogAsync reads the user code from it. The turnover query adds a
 * branch condition on postings when _branchCode has a value.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;
internal sealed partial class GroupAccountRepository : GenericRepository, IGroupAccountRepository
{
    /// <summary>
    /// Read only by GetTurnoverSql, where it limits postings by CodeOwnerShobeh; when null,
    /// postings of every branch are summed.
    /// </summary>
    private readonly long? _branchCode;
    /// <summary>
    /// Code is registered as an output parameter, so its value after execution is written back to
    /// the entity; the scalar result is discarded.
    /// </summary>
    public async Task InsertAsync(GroupAccount entity)
    {
        // Every new group starts with State 0, which is the only state that the count, max-code
        // and turnover queries treat as active.
        string sql =
            @"INSERT INTO Hesab_Groups(
   Code,
   Name,
   LatinName,
   State) 
VALUES(
   @Code,
   @Name,
   @LatinName,
   0) ";

        await _connectionContext.ExecuteScalarAsync<long>(sql,
           new DynamicParameters(entity).Output(entity, x => x.Code));
    }
    /// <summary>
    /// State and Code stay unchanged, and the affected-row count is not checked, so an unknown Code
    /// changes nothing without error.
    /// </summary>
    public async Task UpdateAsync(GroupAccount entity)
    {
        string sql =
            @"UPDATE Hesab_Groups 
SET Name = @Name,
    LatinName = @LatinName
WHERE Code = @Code";
        await _connectionContext.ExecuteAsync(sql, entity);
    }

    /// <summary>
    /// No check is made here for TblKol rows whose Code_Group points at this group; an unknown code
    /// deletes nothing.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        string sql =
            $@"DELETE Hesab_Groups 
WHERE Code = {code} ";
        await _connectionContext.ExecuteAsync(sql);
    }
    /// <summary>
    /// Only groups with State 0 are counted, whereas GetAllAsync lists every state.
    /// </summary>
    public async Task<long> GetCountAsync()
    {
        string sql =
            @"SELECT COUNT(*) 
FROM Hesab_Groups 
Where State = 0";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }
    public async Task<long> GetMaxCodeAsync()
    {
        // The LoginInfo is dereferenced with "!", so this throws when there is no login.
        var length = _tokenHelper.LoginInfo!.GroupAccountLength;
        // Supplies the padding zeros, of which Left(length - 1) takes as many as follow the
        // leading 1.
        var zero50 = "00000000000000000000000000000000000000000000000000";
        // The suggested code is MAX(Code)+1 among active groups, raised to the smallest number
        // with the configured digit count. For example, a length of 3 gives a minimum of 100. A
        // length of 1 gives a minimum of 1. The result is computed, not reserved, so two callers
        // can receive the same code.
        var sql = $@"DECLARE @Code bigint
SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hesab_Groups WHERE State=0)
IF @Code < 1{(length == 1 ? "" : zero50.Left(length - 1))}
   SET @Code = 1{(length == 1 ? "" : zero50.Left(length - 1))}
SELECT @Code";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }
    /// <summary>
    /// A group with any State counts as existing, unlike GetCountAsync, which counts only State 0.
    /// </summary>
    public async Task<bool> IsEntityExistsAsync(long code)
    {
        string sql =
            $@"SELECT COUNT(*) 
FROM Hesab_Groups 
WHERE Code = {code}";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
    }

    /// <summary>
    /// Branch and State are ignored, so a name used by any group clashes.
    /// </summary>
    public async Task<bool> IsDuplicatedAsync(string name, long? code)
    {
        // Spaces are stripped on both sides, so "A B" and "AB" count as duplicates. Passing code
        // excludes that group itself while it is being edited.
        string sql =
            $@"SELECT COUNT(*) 
FROM Hesab_Groups 
WHERE Replace(Name,' ','') = @Name
" + (code.HasValue ? $"AND Code != {code}" : "");

        return (await _connectionContext.ExecuteScalarAsync<long>(sql, new { Name = name.Replace(" ", "") })) > 0;
    }

    /// <summary>
    /// No branch argument is taken; the instance's _branchCode applies inside GetTurnoverSql.
    /// </summary>
    public async Task<ResultSet<GroupAccountTurnoverDto>> GetTurnoverAsync(long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, bool hasTurnover, bool hasBalance, string? filter = null, string? sort = null, int pageNo = 0)
    {
        string sql = GetTurnoverSql(ledgerAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems, hasTurnover, hasBalance);

        return await GetAllAsync<GroupAccountTurnoverDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Shares GetTurnoverSql with GetTurnoverAsync, so the footer sees the same conditions; no page
    /// or sort is passed.
    /// </summary>
    public async Task<AccountTurnoverActionDto?> GetTurnoverActionAsync(string actionFooter, long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, bool hasTurnover, bool hasBalance, string? filter = null)
    {
        string sql = GetTurnoverSql(ledgerAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems, hasTurnover, hasBalance);

        return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);
    }
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // When there is no login, the user code falls back to 0.
        await InsertGeneralLogAsync(description,
          operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0, keyValue, "Code", _translate.GetValue("گروه حساب")!);
    }


    /// <summary>
    /// Balances use ABS with NULLIF so that only one side is non-zero. Example: debit 700 and
    /// credit 300 give a difference of 400. NULLIF(400, -400) is 400, so DebitBalance is 400, and
    /// NULLIF(400, 400) is NULL, so CreditBalance becomes 0. A difference of 0, or a group with no
    /// postings, gives 0 on both sides.
    /// </summary>
    private string GetTurnoverSql(long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, bool hasTurnover, bool hasBalance)
    {
        // Unlike DetailAccountRepository.GetTurnoverSql, a null types list adds no condition,
        // while an empty one becomes IN (-1). states adds Gatee = 1 for Certain without Temp and
        // Gatee = 0 for Temp without Certain. Only State 0 groups reachable through TblMoain and
        // TblKol are listed. ledgerAccountCode and subsidiaryAccountCode narrow both the posting
        // sums and that group list.
        return $@"SELECT * FROM (
   SELECT 
       Gr.Code,
       Gr.Name,
       DebitTurnover = ISNULL(Gr_Badahkar ,0),
       CreditTurnover = ISNULL(Gr_Bestankar,0),
       DebitBalance = ISNULL(NULLIF(ABS(Gr_Badahkar - Gr_Bestankar), -(Gr_Badahkar - Gr_Bestankar)), 0),
       CreditBalance = IsNull(NullIf(Abs(Gr_Badahkar - Gr_Bestankar), (Gr_Badahkar - Gr_Bestankar)), 0)
   FROM Hesab_Groups Gr 
   LEFT JOIN (
       SELECT Code_Group,
           Gr_Badahkar = SUM(Badahkar),
           Gr_Bestankar = SUM(Bastankar) 
       FROM V_Hs_Artikl 
       WHERE (1 = 1) 
           {(types != null ? $@"AND CodeSanadType IN ({(!types.Any() ? "-1" : types.Select(x => (int)x).Join(","))})" : "")}
           {(issuerSystems != null ? $@"AND SystemSanad IN ({(!issuerSystems.Any() ? "'-1'" : issuerSystems.Select(x => "'" + GetSystemName(x) + "'").Join(","))})" : "")}
           {((states != null && !states.Contains(DocumentStateTurnover.Temp) && states.Contains(DocumentStateTurnover.Certain)) ? "AND Gatee = 1" : "")}
           {((states != null && !states.Contains(DocumentStateTurnover.Certain) && states.Contains(DocumentStateTurnover.Temp)) ? "AND Gatee = 0" : "")}
           {(ledgerAccountCode != null ? $"AND CodeKol = {ledgerAccountCode}" : "")} 
           {(subsidiaryAccountCode != null ? $"AND Moain_No = {subsidiaryAccountCode}" : "")} 
           {(detailAccountCode != null ? $"AND hasab_no = {detailAccountCode}" : "")} 
           {(costCenterAccountCode != null ? $"AND Mhazineh_No = {costCenterAccountCode}" : "")} 
           {(projectAccountCode != null ? $"AND Project_No = {projectAccountCode}" : "")} 
           {(fromNumber != null ? $"AND Sanad_No >= {fromNumber}" : "")}
           {(toNumber != null ? $"AND Sanad_No <= {toNumber}" : "")}
           {(isFinalized != null ? $"AND IssanadUpdated = {isFinalized.ToInt(-1)}" : "")}
           {((fromFiscalYear != null && fromFiscalYear == toFiscalYear) ? $"AND SalMali ={fromFiscalYear}" : "")}
           {((fromFiscalYear != null && fromFiscalYear != toFiscalYear) ? $"AND SalMali >= {fromFiscalYear}" : "")}
           {((toFiscalYear != null && fromFiscalYear != toFiscalYear) ? $"AND SalMali <= {toFiscalYear}" : "")}
           {(fromDate != null ? "AND Doc_DateM >= " + fromDate.GetSystemDateToSql() + "" : "")}
           {(toDate != null ? "AND Doc_DateM <= " + toDate.GetSystemDateToSql() + "" : "")}
           {(_branchCode != null ? $"AND CodeOwnerShobeh = {_branchCode}" : "")}
       GROUP BY Code_Group 
       )Tmp ON Tmp.Code_Group = Gr.Code 
   WHERE Gr.Code IN (
       SELECT DISTINCT Gr.Code 
       FROM Tblmoain Mo 
       INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol 
       INNER JOIN Hesab_Groups Gr ON Gr.Code = Ko.Code_Group 
       WHERE Gr.State = 0  
           {(ledgerAccountCode != null ? $"AND CodeKol = {ledgerAccountCode}" : "")} 
           {(subsidiaryAccountCode != null ? $"AND Mo.Code = {subsidiaryAccountCode}" : "")} 
       )
   ) T
WHERE 1=1   
   {(hasTurnover ? " AND DebitTurnover + CreditTurnover > 0 " : "")}
   {(hasBalance ? " AND DebitBalance + CreditBalance > 0 " : "")}";
    }

    /// <summary>
    /// Group 999 is always excluded, and ChildCount counts the TblKol rows that point at each
    /// group. A null code lists all other groups of every State.
    /// </summary>
    private string GetSql(long? code = null)
    {


        return $@"SELECT Code,
   Name,
   LatinName,
   ChildCount = (
       SELECT COUNT(*) 
       FROM TblKol 
       WHERE Code_Group = G.Code
       ) 
FROM Hesab_Groups G 
WHERE Code <> 999
" + (code.HasValue ? $"AND Code={code}" : "");


    }



}
