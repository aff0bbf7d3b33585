/*
 * Reads and writes the detail accounts held in TblTafzili through Dapper on the shared connection
 * context. It also builds the SQL for pick lists, code and Id suggestions, credit-limit checks and
 * turnover reports. Most queries are put together as text, and each optional condition is appended
 * only when its argument is set. The text is then run directly or passed to the base GetAllAsync
 * and GetActionFooterAsync helpers with filter, page and sort. The branch read from the login when
 * the instance is built limits the detail lookups, pick lists and turnover query. The same login
 * supplies code lengths, the current fiscal year and the user code for logging.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Common;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Shared.Common;
using RENNOTIA.Shared.Common.Extensions;
using RENNOTIA.Shared.FinancialPeriods.Extensions;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class DetailAccountRepository : GenericRepository, IDetailAccountRepository
{
    /// <summary>
    /// Source of LoginInfo, from which branch, code lengths, current year and user code are read;
    /// several methods dereference it with '!' and so throw when there is no login.
    /// </summary>
    private ITokenHelper _tokenHelper;
    /// <summary>
    /// Used only to translate a fixed key into the entity title written with each log entry.
    /// </summary>
    private ITranslate _translate;

    /// <summary>
    /// Applied as a CodeShobeh or CodeOwnerShobeh condition in GetSql, both pick-list queries and
    /// the turnover query. The counts, existence and duplicate checks, code and Id suggestions,
    /// GetItemsLevel1Async and DeleteAsync ignore it and see every branch.
    /// </summary>
    private readonly long? _branchCode;

    public DetailAccountRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;

        // The branch is read once per instance. With no branch in the login, no query filters by
        // branch.
        _branchCode = _tokenHelper.LoginInfo?.BranchCode;
    }

    /// <summary>
    /// CodeShobeh comes from the entity's BranchCode, not from the login branch, so the caller
    /// decides which branch owns the new account.
    /// </summary>
    public async Task InsertAsync(DetailAccount entity)
    {
        // New accounts always start with State 0, which is what GetCountAsync counts, and with no
        // serial cheques.
        var sql =
            @"INSERT INTO TblTafzili (
   Code,
   ID,
   Name,
   State,
   CodeMoain,
   HasSerialCheque,
   CodeShobeh,
   EtebarBD,
   EtebarBs,
   CodeArz,
   LatinName)
VALUES (
   @Code,
   @Id,
   @Name,
   0,
   @GroupCode,
   0,
   @BranchCode,
   @MaxDebit,
   @MaxCredit,
   @CurrencyTypeCode,
   @LatinName)        ";

        // Id and Code are registered as output parameters, so their values after execution are
        // written back onto the entity.
        await _connectionContext.ExecuteAsync(sql.ToString(), new DynamicParameters(entity).Output(entity, x => x.Id).Output(entity, x => x.Code));
    }

    /// <summary>
    /// The affected-row count is discarded, so an unknown Code updates nothing and raises no error.
    /// </summary>
    public async Task UpdateAsync(DetailAccount entity)
    {
        // Rows are matched on Code, so Code itself cannot change here. Group and branch are not
        // updated either.
        var sql =
            @"UPDATE TblTafzili 
SET ID = @Id,
   Name = @Name,
   LatinName = @LatinName,
   EtebarBD = @MaxDebit,
   EtebarBs = @MaxCredit,
   CodeArz = @CurrencyTypeCode
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// No branch condition is applied here, and a code with no row deletes nothing without error.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        var sql =
            @$"DELETE TblTafzili 
WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Goes through GetSql, so the branch condition and the inner joins to HS_Arzha and tblMoain
    /// apply; an account in another branch gives null, as does an unknown Id.
    /// </summary>
    public async Task<DetailAccountDto?> GetByIdAsync(long id)
    {
        var sql = GetSql(id: id);

        return await _connectionContext.QueryFirstOrDefaultAsync<DetailAccountDto>(sql);
    }

    /// <summary>
    /// Same path as GetByIdAsync, matching on Code instead.
    /// </summary>
    public async Task<DetailAccountDto?> GetByCodeAsync(long code)
    {
        var sql = GetSql(code: code);

        return await _connectionContext.QueryFirstOrDefaultAsync<DetailAccountDto>(sql);
    }

    /// <summary>
    /// A null groupCode lists every account of the branch; no filter text is passed on.
    /// </summary>
    public async Task<ResultSet<DetailAccountDto>> GetAllAsync(long? groupCode = null)
    {
        var sql = GetSql(groupCode: groupCode);

        return await this.GetAllAsync<DetailAccountDto>(sql, null);
    }

    /// <summary>
    /// Feeds the account pick list. groupCode restricts to one group only when it is above zero, so
    /// null, 0 and negative values all mean every group. isFree and isFreeCorrespondent are
    /// tri-state, and null skips that check.
    /// </summary>
    public async Task<ResultSet<DetailAccountItemDto>> GetItemsAsync(long? groupCode, bool? isFree, bool? isFreeCorrespondent, string? search = null, string? selectedCode = null, string? selectedId = null, string? sort = null, int pageNo = 0)
    {
        // When an Id is selected, search and sort work on Id instead of Code.
        var keyColumn = selectedId.IsNotEmpty() ? "Id" : "Code";
        sort = GetSortCombo(selectedCode, sort ?? "Code", keyColumn);
        var filter = GetFilterCombo(search, keyColumn, "Name");

        var sql = 
            @$"SELECT Tf.Code,
   Tf.Name,
   Tf.LatinName,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Az.Name,
   GroupCode = Tf.Codemoain,
   GroupName = Mo.Name
FROM Tbltafzili Tf 
INNER JOIN HS_Arzha Az ON Az.Code = Tf.CodeArz 
INNER JOIN tblMoain Mo ON Mo.Code = Tf.CodeMoain 
WHERE (1=1)
   {(groupCode > 0 ? $"AND Tf.CodeMoain = {groupCode}" : "")}
   {(_branchCode.HasValue ? $"AND Tf.CodeShobeh = {_branchCode}" : "")}";

        // True keeps accounts whose code appears in none of TarafH, khz_sandogh or Bank, with NOT
        // IN joined by AND. False keeps accounts found in at least one of them, with IN joined by
        // OR. Example: an account listed only in Bank is dropped when isFree is true and kept when
        // it is false.
        if (isFree != null)
        {
            // ISNULL(..., -1) keeps NULLs out of the subqueries, because NOT IN against a list
            // holding NULL matches no row at all.
            sql += $@"AND (Tf.Code {(isFree.Value ? "NOT" : "")} IN (SELECT ISNULL(Hesab_No, -1) FROM TarafH ) 
{(isFree.Value ? "AND" : "OR")} Tf.Code {(isFree.Value ? "NOT" : "")} IN (SELECT ISNULL(HesabNo, -1) FROM khz_sandogh ) 
{(isFree.Value ? "AND" : "OR")} Tf.Code {(isFree.Value ? "NOT" : "")} IN (SELECT ISNULL(HesabNaghdi, -1) FROM Bank ))";
        }

        // True keeps codes absent from TarafH and false keeps codes present there; this runs
        // independently of isFree, so both can narrow the list.
        if (isFreeCorrespondent != null)
        {
            sql += $"AND Tf.Code {(isFreeCorrespondent.Value ? "NOT" : "")} IN (SELECT ISNULL(Hesab_No, -1) FROM TarafH )";
        }

        if (selectedCode.IsNotEmpty() || selectedId.IsNotEmpty())
        {
            // The selected account is added back regardless of group, branch or free filters, so
            // the current selection always appears in the pick list. UNION drops it when the main
            // query already returned it.
            sql += 
                @$"UNION
SELECT Tf.Code,
   Tf.Name,
   Tf.LatinName,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Az.Name,
   GroupCode = Tf.Codemoain,
   GroupName = Mo.Name
FROM Tbltafzili Tf 
INNER JOIN HS_Arzha Az ON Az.Code = Tf.CodeArz 
INNER JOIN tblMoain Mo ON Mo.Code = Tf.CodeMoain 
WHERE {(selectedId.IsNotEmpty() ? "Tf.Id=@SelectedKey" : "Tf.Code = @SelectedKey")}";
        }

        // Only the part before the first "|" is used as the key.
        var selectedKey = selectedId.IsNotEmpty() ? selectedId!.Split("|")[0] : selectedCode?.Split("|")[0];

        // SelectedKey is always passed; it is null when neither selection is set, but then the
        // UNION that reads it was never appended.
        return await this.GetAllAsync<DetailAccountItemDto>(sql, filter, pageNo, sort, null, new { SelectedKey = selectedKey });
    }

    /// <summary>
    /// Lists accounts whose group sits under a subsidiary account in TblMoainShenavar and whose
    /// group Ko_State equals the numeric value of level. Codes referenced by Khz_Sandogh rows, Bank
    /// rows without ParentCode, or TarafH rows that have IsActive 0 are left out. Unlike
    /// GetItemsAsync, selectedCode only affects sorting, and the selected account is not added back
    /// when the filters exclude it.
    /// </summary>
    public async Task<ResultSet<DetailAccountItemDto>> GetItemsByLevelAsync(DetailAccountLevel level, long? subsidiaryAccountCode, long? groupCode, string? search = null, string? selectedCode = null, string? sort = null, int pageNo = 0)
    {
        sort = GetSortCombo(selectedCode, sort ?? "Code", "Code");
        // Search text is matched against Id and Name, while the default sort stays on Code.
        var filter = GetFilterCombo(search, "Id", "Name");

        // DISTINCT is needed because a group can be linked to several subsidiary accounts in
        // TblMoainShenavar, which would repeat its rows.
        var sql = 
            $@"SELECT DISTINCT
   Tf.Code,
   Tf.Name,
   Tf.LatinName,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Ar.Name,
   GroupCode = Gr.Code,
   GroupName = Gr.Name
FROM TblMoainShenavar Li
INNER JOIN VTblMoain Mo ON Mo.Code = Li.CodeMoain 
INNER JOIN VTblMoain Gr ON Gr.Code = Li.CodeShenavar AND Gr.Ko_State = {(int)level}
INNER JOIN Tbltafzili Tf ON Tf.CodeMoain = Gr.Code 
INNER JOIN HS_Arzha Ar ON Ar.Code = Tf.CodeArz

WHERE (1=1) 
   AND Tf.Code NOT IN ( SELECT HesabNo FROM Khz_Sandogh WHERE IsActive = 0 AND HesabNo IS NOT NULL)
   AND Tf.Code NOT IN ( SELECT HesabNaghdi FROM Bank WHERE IsActive = 0 AND HesabNaghdi IS NOT NULL AND ParentCode IS NULL)
   AND Tf.Code NOT IN ( SELECT Hesab_No FROM TarafH WHERE IsActive = 0 AND Hesab_No IS NOT NULL)
   {(subsidiaryAccountCode != null ? " AND Mo.Code = " + subsidiaryAccountCode : "")}
   {(groupCode != null ? " AND Gr.Code = " + groupCode : "")}
   {(_branchCode.HasValue ? "AND Tf.CodeShobeh = " + _branchCode : "")}";

        return await this.GetAllAsync<DetailAccountItemDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Collects accounts from three sources: active Bank rows through Moain_nagdi, active
    /// Khz_Sandogh rows through Moain_Nagd, and active TarafH parties whose subsidiary is linked in
    /// TblMoainShenavar. subsidiaryAccountCode applies to all three, and no branch condition is
    /// added. A NULL DeActiveSalMali becomes 99999 and always passes, while a value not above
    /// CurrentYear drops the party. Only Code, Name, Id and CurrencyTypeCode are selected, so other
    /// item fields keep their defaults.
    /// </summary>
    public async Task<ResultSet<DetailAccountItemDto>> GetItemsLevel1Async(long? subsidiaryAccountCode, string? search = null, string? selectedCode = null, string? sort = null, int pageNo = 0)
    {
        sort = GetSortCombo(selectedCode, sort ?? "Code", "Code");
        var filter = GetFilterCombo(search, "Id", "Name");

        // The three branches can return the same account, so UNION ALL is followed by an outer
        // DISTINCT.
        var sql = 
            $@"SELECT DISTINCT * FROM (
SELECT 
   Tf.Code,
   Tf.Name,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz
FROM Bank Ba
INNER JOIN Tblmoain Mo on mo.Code=ba.Moain_nagdi  
INNER JOIN Tbltafzili Tf on tf.Code=ba.HesabNaghdi  
WHERE 1=1
   AND Ba.IsActive=1
   {(subsidiaryAccountCode != null ? " AND Mo.Code = " + subsidiaryAccountCode : "")}
Union All 
SELECT 
   Tf.Code,
   Tf.Name,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz
FROM Khz_Sandogh Sn
INNER JOIN Tblmoain Mo on mo.Code=sn.Moain_Nagd   
INNER JOIN Tbltafzili Tf on tf.Code=sn.HesabNo  
WHERE 1=1
   AND Sn.IsActive=1
   {(subsidiaryAccountCode != null ? " AND Mo.Code = " + subsidiaryAccountCode : "")}
Union All 
SELECT 
   Tf.Code,
   Tf.Name,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz
FROM TblMoainShenavar ms  
INNER JOIN Tbltafzili tf on tf.codemoain = ms.CodeShenavar  
INNER JOIN TarafH th on th.Hesab_No=tf.Code  
INNER JOIN Tblmoain mo on mo.code=ms.CodeMoain  
WHERE 1=1
   AND Th.IsActive=1 
   AND Mo.IsActive=1 
   AND isnull(DeActiveSalMali,99999)>{_tokenHelper.LoginInfo!.CurrentYear}
   {(subsidiaryAccountCode != null ? " AND Mo.Code = " + subsidiaryAccountCode : "")}
)T";

        return await this.GetAllAsync<DetailAccountItemDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Counts State 0 rows of every branch.
    /// </summary>
    public async Task<long> GetCountAsync()
    {
        var sql = 
            $@"SELECT COUNT(*) 
FROM TblTafzili
WHERE State=0";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// LoginInfo must be present because the lengths are read through '!'. MAX covers the whole
    /// table, not one branch, and the suggested code is not reserved, so two callers asking for the
    /// same group can receive the same value.
    /// </summary>
    public async Task<long> GetMaxCodeAsync(long groupCode)
    {
        var detailAccountGroupLength = _tokenHelper.LoginInfo!.DetailAccountGroupLength;
        var detailAccountLength = _tokenHelper.LoginInfo.DetailAccountLength;

        // When the group has no accounts yet, the seed is the group code followed by
        // (DetailAccountLength - DetailAccountGroupLength - 3) zeros, plus one. Example: group
        // 1201, lengths 10 and 4 give three zeros, so the first code is 1201000 + 1 = 1201001.
        // Otherwise it is the group's highest code plus one.
        var sql =
            $@"SELECT ISNULL(MAX(Code),{groupCode}{("00000000000000000000000000000000000000000000000000".Right(detailAccountLength - detailAccountGroupLength - 3))}) + 1
FROM Tbltafzili
WHERE CodeMoain = {groupCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// Both steps run as one batch on the server. The value is not reserved, so an insert between
    /// this call and InsertAsync can take the same Id.
    /// </summary>
    public async Task<long> GetMaxIdAsync(long groupCode)
    {
        // The start is the highest Id within this group plus one, or 10001 for an empty group. The
        // loop then steps past any Id already used anywhere in the table. Example: the group max
        // is 10005 and 10006 belongs to another group, so 10007 is returned.
        var sql =
            @$"DECLARE @Code bigint
SET @Code = (SELECT ISNULL(MAX(Id),10000) + 1 
FROM Tbltafzili
WHERE CodeMoain= {groupCode})
WHILE NOT (SELECT COUNT(*) FROM Tbltafzili WHERE Id = @Code) = 0
   SET @Code = @Code + 1
SELECT @Code";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<long> GetCodeByIdAsync(long id)
    {
        // ExecuteScalarAsync<long> gives 0 when no account has the Id.
        var sql = 
            @$"SELECT Code
  FROM TblTafzili 
 WHERE ID = {id}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// Null when no account has the code; no branch condition is applied.
    /// </summary>
    public async Task<string?> GetNameAsync(long code)
    {
        var sql =
            @$"SELECT Name 
  FROM Tbltafzili
 WHERE Code = {code}";

        return await _connectionContext.QueryFirstOrDefaultAsync<string>(sql);
    }

    /// <summary>
    /// True when at least one account in any branch uses the currency.
    /// </summary>
    public async Task<bool> HasLinkCurrencyTypeAsync(long currencyTypeCode)
    {
        var sql =
            $@"SELECT COUNT(*) FROM Tbltafzili WHERE CodeArz = {currencyTypeCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// True when the group holds any account, whatever its State or branch.
    /// </summary>
    public async Task<bool> HasLinkDetailAccountGroupAsync(long detailAccountGroupCode)
    {
        var sql =
            $@"SELECT COUNT(*) 
FROM TblTafzili 
WHERE CodeMoain = {detailAccountGroupCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// Every State and branch counts here, unlike GetCountAsync.
    /// </summary>
    public async Task<bool> IsEntityExistsAsync(long code)
    {
        var sql =
            $@"SELECT COUNT(*) 
FROM TblTafzili
WHERE Code = {code}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// Branch and State are ignored, so a name used anywhere in the table counts as a clash.
    /// </summary>
    public async Task<bool> IsDuplicatedAsync(string name, long? code)
    {
        // Spaces are removed on both sides, so "Ali Reza" duplicates "AliReza". Passing a code
        // excludes that account, so an edited account does not clash with itself.
        var sql =
            @$"SELECT COUNT(*) 
FROM TblTafzili 
WHERE Replace(Name,' ','') = @Name
{(code != null ? $"AND Code != {code}" : "")}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Name = name.Replace(" ", "") }) > 0;
    }

    /// <summary>
    /// The innermost query picks accounts posted in documentNumber within fiscalYear whose combined
    /// limit is positive. The middle query sums their postings for that year in documents dated on
    /// or before documentDate. The outer filter keeps those past a limit; a debit breach needs the
    /// balance above EtebarBD, for example EtebarBD 1000 with balance 1200. A zero or NULL limit
    /// switches off that side's check. WITH(NOLOCK) reads without shared locks, so uncommitted
    /// postings can be counted.
    /// </summary>
    public async Task<IEnumerable<DetailAccountCreditDto>> GetDetailAccountMaxCredit(long documentNumber, DateTime documentDate, short fiscalYear)
    {
        // Only accounts posted in the given document that carry a limit (EtebarBD + EtebarBs > 0)
        // are checked. Balance is debit minus credit over the fiscal year up to the document date.
        // Example: EtebarBs 500 with balance -600 is returned, while balance -400 is not.
        var sql = 
            $@"SELECT 
   Tf.Code,
   Tf.Name, 
   Tf.ID,
   Tf.EtebarBD,
   MaxCredit = Tf.EtebarBs,
   MaxDebit = Tf.EtebarBD,
   T2.Balance 
FROM Tbltafzili Tf WITH(NOLOCK)
INNER JOIN (
   SELECT 
       Tf.Code,
       Balance = (SUM(Dt.Badahkar)- SUM(Dt.Bastankar)) 
   FROM TblDetail Dt WITH(NOLOCK)
   INNER JOIN TblSanad Sn ON Sn.Code = Dt.Sanad_No AND Sn.SalMali = Dt.SalMali 
   INNER JOIN (
       SELECT DISTINCT 
           Dt.Hasab_No,
           Etebar = ISNULL(EtebarBD,0)+ISNULL(EtebarBs,0)  
       FROM TBLDETAIL Dt WITH(NOLOCK)   
       INNER JOIN Tbltafzili Tf ON Tf.Code = Dt.Hasab_No 
                               AND ISNULL(EtebarBD,0)+ISNULL(EtebarBs,0)  > 0 
       WHERE Sanad_No = {documentNumber}
           AND SalMali = {fiscalYear}
       )T ON T.Hasab_No = Dt.Hasab_No 
   INNER JOIN Tbltafzili Tf ON Tf.Code = Dt.Hasab_No 
   WHERE Dt.SalMali = {fiscalYear}
       AND Sn.Doc_DateM <= @DocumentDate
   GROUP BY Tf.Code  
   )T2 ON T2.Code=Tf.Code 
WHERE (T2.Balance > ISNULL(EtebarBD,0) AND ISNULL(EtebarBD,0) > 0) OR (T2.Balance < (EtebarBs*-1) AND ISNULL(EtebarBs,0) > 0) ";

        return await _connectionContext.QueryAsync<DetailAccountCreditDto>(sql, new { DocumentDate = documentDate });
    }

    public Task<ResultSet<DetailAccountTurnoverDto>> GetTurnoverAsync(DetailAccountLevel level, long? groupAccountCode, long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, bool hasTurnover, bool hasBalance, string? filter = null, string? sort = null, int pageNo = 0, string? selectionCriteria = null)
    {
        var sql = GetTurnoverSql(level, groupAccountCode, ledgerAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems, hasTurnover, hasBalance, selectionCriteria);

        return this.GetAllAsync<DetailAccountTurnoverDto>(sql, filter, pageNo, sort, null, new { fromDate , toDate});
    }

    /// <summary>
    /// Builds the same query text as GetTurnoverAsync, so the footer sees the same conditions; no
    /// sort or page is passed.
    /// </summary>
    public Task<AccountTurnoverActionDto> GetTurnoverActionAsync(string actionFooter, DetailAccountLevel level, long? groupAccountCode, long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, bool hasTurnover, bool hasBalance, string? filter = null, string? selectionCriteria = null)
    {
        var sql = GetTurnoverSql(level, groupAccountCode, ledgerAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems, hasTurnover, hasBalance, selectionCriteria);

        return this.GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);
    }

    /// <summary>
    /// The key column is always recorded as Code.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // A missing login logs user 0.
        await this.InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0, keyValue, "Code", _translate.GetValue("حساب تفصیل"));
    }

    /// <summary>
    /// Sums Badahkar and Bastankar from V_Hs_Artikl per code of the chosen level and left-joins
    /// them onto VTblTafzili, so accounts with no postings still appear with NULL turnover. Each
    /// row has at most one non-zero balance side: debit 700 and credit 300 give DebitBalance 400
    /// and CreditBalance 0. The level-specific Kol_State and CodeKol conditions choose which
    /// accounts are listed. hasTurnover and hasBalance drop rows whose sums are zero or NULL.
    /// </summary>
    private string GetTurnoverSql(DetailAccountLevel level, long? groupAccountCode, long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, bool hasTurnover, bool hasBalance, string? selectionCriteria = null)
    {
        // This selects the posting column that turnover is grouped and joined on for the requested
        // level.
        string accColumn = level switch
                    {
                        DetailAccountLevel.DetailAccount => "Hasab_No",
                        DetailAccountLevel.CostCenter => "Mhazineh_no",
                        DetailAccountLevel.Project => "Project_No",
                        _ => ""
                    };

        // A non-numeric entry throws FormatException here, before any SQL is built; the list is
        // later applied only to the column of the requested level.
        string? selectionCodes = selectionCriteria.IsNotEmpty() ? ToCodeList(selectionCriteria!) : null;

        // types is dereferenced with '!', so it must not be null, and an empty list becomes IN
        // (-1). A null issuerSystems skips that check, and an empty one becomes IN ('-1'). states
        // adds Gatee = 1 for Draft without Finalized and Gatee = 0 for Finalized without Draft;
        // both or neither add nothing. Equal fiscal years match one year; different ones set
        // bounds, so 2 to 4 gives SalMali >= 2 AND SalMali <= 4. A null fromFiscalYear leaves only
        // the upper bound.
        var sql = 
            $@"SELECT * FROM (
   SELECT 
       Rz.Code,
       Rz.Name,
       Rz.LatinName,
       Rz.Id,
       DebitTurnover = Badahkar,
       CreditTurnover = Bastankar,
       DebitBalance =  IIF(Bastankar > Badahkar , 0 , Badahkar - Bastankar) ,
       CreditBalance =  IIF(Badahkar > Bastankar , 0 , Bastankar - Badahkar),
       GroupName = NameMoain,
       GroupCode = CodeMoain
   FROM VTblTafzili RZ 
   LEFT JOIN (
       SELECT Code = {accColumn}, 
           Badahkar = SUM(Badahkar),
           Bastankar = SUM(Bastankar)
       FROM V_Hs_Artikl 
       WHERE (1 = 1)  
           AND CodeSanadType IN ({(types!.Any().Not() ? "-1" : types!.Select(x => (int)x).Join(","))})
           {(issuerSystems != null ? "AND SystemSanad IN (" + (issuerSystems.Any().Not() ? "'-1'" : issuerSystems.Select(x => "'" + GetSystemName(x) + "'").Join(",")) + ")" : "")}
           {(states != null && states.Contains(DocumentStateTurnover.Finalized).Not() && states.Contains(DocumentStateTurnover.Draft) ? "AND Gatee = 1" : "")}
           {(states != null && states.Contains(DocumentStateTurnover.Draft).Not() && states.Contains(DocumentStateTurnover.Finalized) ? "AND Gatee = 0" : "")}
           {(groupAccountCode != null ? $"AND Code_Group = {groupAccountCode}" : "")} 
           {(ledgerAccountCode != null ? $"AND CodeKol = {ledgerAccountCode}" : "")} 
           {(subsidiaryAccountCode != null ? $"AND Moain_No = {subsidiaryAccountCode}" : "")} 
           {(detailAccountCode != null ? $"AND hasab_no = {detailAccountCode}" : "")} 
           {(costCenterAccountCode != null ? $"AND Mhazineh_No = {costCenterAccountCode}" : "")} 
           {(projectAccountCode != null ? $"AND Project_No = {projectAccountCode}" : "")} 
           {(fromNumber != null ? $"AND Sanad_No >= {fromNumber}" : "")}
           {(toNumber != null ? $"AND Sanad_No <= {toNumber}" : "")}
           {(isFinalized != null ? $"AND IssanadUpdated = {isFinalized.ToInt(-1)}" : "")}
           {(fromFiscalYear != null && fromFiscalYear == toFiscalYear ? $"AND SalMali ={fromFiscalYear}" : "")}
           {(fromFiscalYear != null && fromFiscalYear != toFiscalYear ? $"AND SalMali >= {fromFiscalYear}" : "")}
           {(toFiscalYear != null && fromFiscalYear != toFiscalYear ? $"AND SalMali <= {toFiscalYear}" : "")}
           {(fromDate != null ? "AND Doc_DateM >= " + fromDate.GetSystemDateToSql() : "")}
           {(toDate != null ? "AND Doc_DateM <= " + toDate.GetSystemDateToSql() : "")}
           {(_branchCode != null ? $"AND CodeOwnerShobeh = {_branchCode}" : "")}
           {(selectionCriteria.IsNotEmpty() && level == DetailAccountLevel.DetailAccount ? "AND Hasab_no IN (" + selectionCodes + ")" : "")}
           {(selectionCriteria.IsNotEmpty() && level == DetailAccountLevel.CostCenter ? "AND Mhazineh_No IN (" + selectionCodes + ")" : "")}
           {(selectionCriteria.IsNotEmpty() && level == DetailAccountLevel.Project ? "AND Project_No IN (" + selectionCodes + ")" : "")}
       GROUP BY {accColumn}
       )T ON T.Code = Rz.Code 
   WHERE 1=1
       {(level == DetailAccountLevel.DetailAccount ? "AND Kol_State NOT IN (20, 22) " : "")}
       {(level == DetailAccountLevel.CostCenter ? "AND kol_state>= 20 AND Rz.CodeKol = 991" : "")}
       {(level == DetailAccountLevel.Project ? "AND kol_state>= 20 AND Rz.CodeKol = 990" : "")}
)T 
WHERE 1=1   
{(subsidiaryAccountCode != null ? $" AND Code IN (SELECT Code FROM VTblTafzili_MoainLink WHERE Moain_No = {subsidiaryAccountCode}) " : "")}
{(hasTurnover ? " AND DebitTurnover + CreditTurnover > 0 " : "")}
{(hasBalance ? " AND DebitBalance + CreditBalance > 0 " : "")}";
        // subsidiaryAccountCode narrows twice: postings by Moain_No and listed accounts through
        // VTblTafzili_MoainLink. A linked account with no postings in that subsidiary still
        // appears unless hasTurnover or hasBalance is set.
        return sql;
    }

    /// <summary>
    /// Input made only of commas or spaces yields an empty string.
    /// </summary>
    private static string ToCodeList(string criteria)
    {
        // Each entry is parsed as a long and written back in invariant form, so a non-numeric
        // entry throws FormatException. Example: "1, 2,,3" becomes "1,2,3".
        return string.Join(",", criteria
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(x => long.Parse(x, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Unlike the pick lists, this also returns CurrencyTypeDecimalCount and MaxDebit. The inner
    /// joins drop any account whose currency or group row is missing, so such an account cannot be
    /// found by code or Id either.
    /// </summary>
    private string GetSql(long? code = null, long? id = null, long? groupCode = null)
    {
        // Each non-null argument adds one condition. With all three null, every account of the
        // branch is returned.
        return
            @$"SELECT Tf.Code,
   Tf.Name,
   Tf.LatinName,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Az.Name,
   CurrencyTypeDecimalCount = Az.DecimalCount,
   GroupCode = Tf.Codemoain,
   GroupName = Mo.Name,
   MaxDebit = Tf.EtebarBD
FROM Tbltafzili Tf 
INNER JOIN HS_Arzha Az ON Az.Code = Tf.CodeArz 
INNER JOIN tblMoain Mo ON Mo.Code = Tf.CodeMoain 
WHERE (1=1)
   {(code != null ? $"AND Tf.Code={code}" : "")}
   {(id != null ? $"AND Tf.Id={id}" : "")}
   {(groupCode != null ? $"AND Tf.CodeMoain = {groupCode}" : "")}
   {(_branchCode != null ? $"AND Tf.CodeShobeh = {_branchCode}" : "")}";
    }
}
