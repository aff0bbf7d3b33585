/*
 * Reads and writes ledger accounts in Tblkol and reports their debit and credit turnover from the
 * voucher-line view V_Hs_Artikl. Single-row methods run their SQL directly on the connection
 * context through Dapper. List, combo and turnover queries hand a bare SELECT to the base
 * GetAllAsync together with the caller's filter, sort and page. GetSql feeds both GetAsync and
 * GetAllAsync, and GetTurnoverSql feeds both the paged turnover list and its footer totals, so
 * each pair sees the same rows.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System.Globalization;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed partial class LedgerAccountRepository : GenericRepository, ILedgerAccountRepository
{
    /// <summary>
    /// Supplies login info: the branch code that narrows turnover and the user code written to the
    /// general log.
    /// </summary>
    private ITokenHelper _tokenHelper;
    /// <summary>
    /// Used only to translate the entity label that InsertLogAsync writes with each log entry.
    /// </summary>
    private ITranslate _translate;

    public LedgerAccountRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) :
        base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task InsertAsync(LedgerAccount entity)
    {
        // Dapper binds these by property name, so GroupAccountCode and FinancialStatementCode must
        // exist on LedgerAccount under exactly those names.
        string sql = @"INSERT INTO Tblkol (
   Code,
   Name,
   LatinName,
   Code_Group,
   State,
   Code_SoratMali)
VALUES (
   @Code,
   @Name,
   @LatinName,
   @GroupAccountCode,
   @State,
   @FinancialStatementCode)";
        var parameters = new DynamicParameters(entity);
        // Code is bound as an output parameter so its value is written back to the entity after
        // the command runs.
        parameters.Output(entity, x => x.Code);
        // The scalar result is discarded; the new Code reaches the caller only through the output
        // binding set up above.
        await _connectionContext.ExecuteScalarAsync<long>(
            sql: sql,
            param: parameters);
    }

    public async Task UpdateAsync(LedgerAccount entity)
    {
        // Code_Group is not set here, so an update never moves an account to another group.
        string sql = @"UPDATE Tblkol 
SET Name = @Name,
    LatinName = @LatinName,   
   State = @State,
   Code_SoratMali = @FinancialStatementCode
WHERE Code = @Code ";
        // The entity itself is the parameter object, so the Code in the WHERE clause is the
        // entity's own code.
        await _connectionContext.ExecuteAsync(
            sql: sql,
            param: entity);
    }

    public async Task DeleteAsync(long code)
    {
        // A code with no matching row deletes nothing and raises no error.
        string sql = $@"DELETE Tblkol 
WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<LedgerAccountDto> GetAsync(long code)
    {
        // With only a code given, GetSql adds no group condition, and QueryFirstOrDefault returns
        // null when no row has that code.
        var sql = GetSql(code: code);
        return await _connectionContext.QueryFirstOrDefaultAsync<LedgerAccountDto>(
            sql: sql);
    }

    public async Task<ResultSet<LedgerAccountDto>> GetAllAsync(
        long? groupCode = null,
        string? filter = null,
        string? sort = null,
        int pageNo = -1)
    {
        // The group code goes into the SQL text itself, while filter, sort and page are passed
        // separately to the base method.
        var sql = GetSql(groupCode: groupCode);
        return await GetAllAsync<LedgerAccountDto>(
                sqlCommand: sql,
                filter: filter,
                pageNo: pageNo,
                sort: sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(
        string? search = null,
        string? selectedCode = null,
        int page = 0)
    {
        // Both the sort and the filter are built over Code and Name, and selectedCode is passed
        // only to the sort builder.
        var sorts = GetSortCombo(
            selectedCode: selectedCode,
            defaultSort: nameof(LedgerAccountDto.Code),
            fieldCode: nameof(LedgerAccountDto.Code));
        var filter = GetFilterCombo(search, nameof(LedgerAccountDto.Code), nameof(LedgerAccountDto.Name));

        // This SELECT has no WHERE clause of its own, so the combo offers accounts in any State.
        string sql = $@"SELECT Code,
   Name
FROM TblKol ";
        return await GetAllAsync<CodeNameModel>(
            sqlCommand: sql,
            filter: filter,
            sort: sorts,
            pageNo: page);
    }

    public async Task<long> GetCountAsync()
    {
        // Only accounts in state 0 are counted.
        var sql = @"SELECT COUNT(*) 
FROM Tblkol 
WHERE State=0";
        return await _connectionContext.ExecuteScalarAsync<long>(
            sql: sql);
    }

    public async Task<bool> HasLinkGroupAccountAsync(long groupCode)
    {
        // Accounts in any State count, so a group stays linked while any Tblkol row references it.
        string sql = $@"SELECT COUNT(*) 
FROM TblKol 
WHERE Code_Group = {groupCode}";
        var result = await _connectionContext.ExecuteScalarAsync<long>(sql);
        return result > 0;
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        // There is no State condition, so an account in any state counts as existing.
        string sql = $@"SELECT COUNT(*) 
FROM Tblkol 
WHERE Code = {code}";
        long count = await _connectionContext.ExecuteScalarAsync<long>(
            sql: sql);
        return count > 0;
    }

    public async Task<bool> IsDuplicatedAsync(string name, long? code)
    {
        // Spaces are ignored on both sides, so "Cash Box" and "CashBox" count as duplicates. When
        // a code is given, that row is excluded so an edit doesn't match itself.
        string sql = @"SELECT COUNT(*) 
FROM Tblkol 
WHERE Replace(Name,' ','') = @Name
" + (code.HasValue ? $"AND Code != {code}" : "");
        // The name is bound as a parameter, while the excluded code is written into the SQL text
        // as a number.
        long count = await _connectionContext.ExecuteScalarAsync<long>(
            sql: sql,
            param: new { Name = name.Replace(" ", "") });
        return count > 0;
    }

    public async Task<ResultSet<LedgerAccountTurnoverDto>> GetTurnoverAsync(
        long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
            short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance, string? filter = null, string? sort = null, int pageNo = 0, string? selectionCriteria = null)
    {
        // Arguments must keep the order GetTurnoverSql declares; swapping two long? codes would
        // still compile but would filter on the wrong column.
        string sql = GetTurnoverSql(groupAccountCode, subsidiaryAccountCode, detailAccountCode,
            costCenterAccountCode, projectAccountCode,
            fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear,
            types, states, issuerSystems, hasTurnover, hasBalance, selectionCriteria);
        return await GetAllAsync<LedgerAccountTurnoverDto>(
            sqlCommand: sql,
            filter: filter,
            sort: sort,
            pageNo: pageNo
        );
    }

    public async Task<AccountTurnoverActionDto> GetTurnoverActionAsync(
        string actionFooter,
        long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance, string? filter = null, string? selectionCriteria = null)
    {
        var sql = GetTurnoverSql(groupAccountCode, subsidiaryAccountCode, detailAccountCode,
            costCenterAccountCode, projectAccountCode,
            fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear,
            types, states, issuerSystems, hasTurnover, hasBalance, selectionCriteria);
        // The footer reuses the list's SQL, so its totals follow the same filters as the turnover
        // list.
        return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);
    }

    public async Task InsertLogAsync(
        string description, string operationName,
        string keyValue)
    {
        // Without login info the logged user code is 0.
        await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
            keyValue, nameof(LedgerAccountDto.Code), _translate.GetValue("حساب کل"));
    }

    /// <summary>
    /// Voucher lines are summed per ledger account under the given filters and left-joined to
    /// Tblkol, so accounts without lines show zeros. The outer query then applies the hasTurnover
    /// and hasBalance checks. A listed account needs State at most 2, a matching Hesab_Groups row
    /// and at least one subsidiary account in Tblmoain.
    /// </summary>
    private string GetTurnoverSql(
        long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<SystemModule>? issuerSystems,
        bool hasTurnover, bool hasBalance, string? selectionCriteria = null)
    {
        // Only the larger side gets a balance. With debit 30 and credit 80 the difference is -50
        // and ABS gives 50. For DebitBalance, 50 equals -(difference), so NULLIF yields NULL and
        // ISNULL turns it into 0. For CreditBalance, 50 is compared with -50 and kept. A Gatee
        // condition is added only when exactly one of Temp and Certain is requested. Fiscal year 5
        // with no upper bound adds only SalMali >= 5. Login info must be present, because its
        // branch code is read through a null-forgiving access.
        string sql = $@"SELECT * FROM (
   SELECT 
       KO.Code,
       KO.Name,
       GroupAccountCode = Code_Group,
       GroupAccountName = HG.Name,
       DebitTurnover = ISNULL(Gr_Badahkar, 0),
       CreditTurnover = ISNULL(Gr_Bestankar, 0),
       DebitBalance = ISNULL(NULLIF(ABS(Gr_Badahkar - Gr_Bestankar), -(Gr_Badahkar - Gr_Bestankar)), 0),
       CreditBalance = ISNULL(NULLIF(ABS(Gr_Badahkar - Gr_Bestankar), (Gr_Badahkar - Gr_Bestankar)), 0)
   FROM Tblkol KO 
   LEFT JOIN (
       SELECT CodeKol,
           Gr_Badahkar = SUM(Badahkar),
           Gr_Bestankar = SUM(Bastankar) 
       FROM V_Hs_Artikl 
       WHERE (1 = 1) 
           {(types != null ? $"AND CodeSanadType IN ({(!types.Any() ? "-1" : types.Select(x => (int)x).Join(","))})" : "")}
           {(issuerSystems != null ? "AND SystemSanad IN (" +
                (!issuerSystems.Any() ? "'-1'" : issuerSystems.Select(x => "'" + GetSystemName(x) + "'").Join(",")) + ")" : "")}
           {(states != null && !states.Contains(DocumentStateTurnover.Temp) && states.Contains(DocumentStateTurnover.Certain) ? "AND Gatee = 1" : "")}
           {(states != null && !states.Contains(DocumentStateTurnover.Certain) && states.Contains(DocumentStateTurnover.Temp) ? "AND Gatee = 0" : "")}
           {(groupAccountCode.HasValue ? $"AND Code_Group = {groupAccountCode}" : "")} 
           {(subsidiaryAccountCode.HasValue ? $"AND Moain_No = {subsidiaryAccountCode}" : "")} 
           {(detailAccountCode.HasValue ? $"AND hasab_no = {detailAccountCode}" : "")} 
           {(costCenterAccountCode.HasValue ? $"AND Mhazineh_No = {costCenterAccountCode}" : "")} 
           {(projectAccountCode.HasValue ? $"AND Project_No = {projectAccountCode}" : "")} 
           {(fromNumber.HasValue ? $"AND Sanad_No >= {fromNumber}" : "")}
           {(toNumber.HasValue ? $"AND Sanad_No <= {toNumber}" : "")}
           {(isFinalized.HasValue ? $"AND IssanadUpdated = {isFinalized.ToInt(-1)}" : "")}
           {(fromFiscalYear.HasValue && fromFiscalYear == toFiscalYear ? $"AND SalMali ={fromFiscalYear}" : "")}
           {(fromFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SalMali >= {fromFiscalYear}" : "")}
           {(toFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SalMali <= {toFiscalYear}" : "")}
           {(fromDate.HasValue ? "AND Doc_DateM >= " + fromDate.GetSystemDateToSql() : "")}
           {(toDate.HasValue ? "AND Doc_DateM <= " + toDate.GetSystemDateToSql() : "")}
           {(_tokenHelper.LoginInfo!.BranchCode.HasValue ? $"AND CodeOwnerShobeh = {_tokenHelper.LoginInfo.BranchCode}" : "")}
           {(selectionCriteria.IsNotEmpty() ? "AND CodeKol IN (" + ToCodeList(selectionCriteria!) + ")" : "")}
       GROUP BY CodeKol 
       )Tmp ON Ko.Code = Tmp.CodeKol 
   INNER JOIN Hesab_Groups Hg ON Hg.Code = Ko.Code_Group 
   WHERE Ko.Code IN (
       SELECT DISTINCT Ko.Code 
       FROM Tblmoain Mo 
       INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol 
       WHERE Ko.State <= 2 
           {(groupAccountCode.HasValue ? $"AND Code_Group = {groupAccountCode}" : "")} 
           {(subsidiaryAccountCode.HasValue ? $"AND Mo.Code = {subsidiaryAccountCode}" : "")} 
       )
   ) T
WHERE 1=1   
   {(hasTurnover ? " AND DebitTurnover + CreditTurnover > 0 " : "")}
   {(hasBalance ? " AND DebitBalance + CreditBalance > 0 " : "")}";
        // The group and subsidiary codes narrow both the summed lines and the set of accounts
        // listed. Detail, cost-center and project codes narrow only the sums, so an account can
        // still be listed with zero turnover unless hasTurnover is set.
        return sql;
    }

    /// <summary>
    /// Entries that aren't integers are dropped. If nothing survives, -1 is returned so the IN list
    /// stays valid.
    /// </summary>
    private static string ToCodeList(string selectionCriteria)
    {
        // For " 12, x,,7" the split drops the empty entry, "x" fails TryParse and is discarded,
        // and 12 and 7 remain.
        var codes = selectionCriteria
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(x => long.TryParse(x, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? (long?)value : null)
            .Where(x => x.HasValue)
            .Select(x => x!.Value.ToString(CultureInfo.InvariantCulture))
            .ToList();
        return codes.Count > 0 ? string.Join(",", codes) : "-1";
    }

    /// <summary>
    /// Each alias is a LedgerAccountDto property name taken through nameof, so Dapper maps columns
    /// by name and renaming a property changes the SQL with it.
    /// </summary>
    private string GetSql(long? groupCode = null, long? code = null)
    {
        // ChildCount counts the TblMoain rows whose CodeKol is this account, whatever their state.
        string sql = $@"SELECT 
   {nameof(LedgerAccountDto.Code)},
   {nameof(LedgerAccountDto.Name)},
   {nameof(LedgerAccountDto.LatinName)},
   {nameof(LedgerAccountDto.State)},
   {nameof(LedgerAccountDto.GroupCode)} = Code_Group,
   {nameof(LedgerAccountDto.FinancialStatementCode)} = Code_SoratMali,
   {nameof(LedgerAccountDto.ChildCount)} = (
       SELECT COUNT(*) 
       FROM TblMoain 
       WHERE CodeKol = K.Code
       ) 
FROM TblKol K 
WHERE 1=1
" + (groupCode.ToLong(-1) > 0 ? $"AND Code_Group = {groupCode}" : "") + @"
" + (code.HasValue ? $"AND Code = {code}" : "");
        return sql;
    }
}
