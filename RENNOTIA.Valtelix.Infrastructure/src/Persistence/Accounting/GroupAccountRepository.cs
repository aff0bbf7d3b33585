/*
 * Reads group accounts and builds a turnover report that totals debit and credit voucher lines for
 * each group. Single lookups and plain listings take their SQL from GetSql and run it through the
 * connection context or the paging in GenericRepository. The turnover list and its footer both
 * take their SQL from GetTurnoverSql, so the footer is computed over the same query that the list
 * pages through. The branch code captured in the constructor is shared state: when it is set, it
 * limits every turnover query to that branch. Filter values are written directly into the SQL text
 * rather than bound as parameters, and selection criteria are parsed as numbers first.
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
using System.Data;
using System.Globalization;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed partial class GroupAccountRepository :
    GenericRepository,
    IGroupAccountRepository
{
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;

    #region - Constructor -
    public GroupAccountRepository(IConnectionContext connectionContext,
        ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
        // The branch code is read once, when the repository is constructed. If LoginInfo is null
        // or carries no branch code, the turnover SQL gets no CodeOwnerShobeh condition and so
        // spans every branch.
        _branchCode = _tokenHelper.LoginInfo?.BranchCode;
    }
    public async Task<GroupAccountDto> GetAsync(long code)
    {
        // GetSql builds the query for this one code. QueryFirstOrDefaultAsync returns the DTO
        // type's default value when no row matches, so callers must handle that case.
        string sql = GetSql(code: code);
        return await _connectionContext
            .QueryFirstOrDefaultAsync<GroupAccountDto>(sql);
    }

    #endregion

    #region - Other Methods -

    public async Task<ResultSet<GroupAccountDto>> GetAllAsync(
        string? filter = null,
        string? sort = null,
        int pageNo = -1)
    {
        string sql = GetSql();
        // The base method takes pageNo before sort, so the arguments are reordered here. The -1
        // default is passed through unchanged and is interpreted by the base paging logic.
        return await base.GetAllAsync<GroupAccountDto>(sql, filter, pageNo, sort);
    }

    #endregion

    #region - Reports -

    /// <summary>
    /// Returns one page of turnover rows, one row per group. Account codes, numbers, dates, fiscal
    /// years and isFinalized are skipped when null, whereas hasTurnover and hasBalance are plain
    /// switches. The filter, pageNo and sort arguments are handed to the base paging on top of the
    /// built SQL.
    /// </summary>
    public async Task<ResultSet<GroupAccountTurnoverDto>>
        GetTurnoverAsync(
        long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types,
        IEnumerable<DocumentStateTurnover> states,
        IEnumerable<SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance,
        string? filter = null,
        string? sort = null,
        int pageNo = 0,
        string? selectionCriteria = null
        )
    {
        var sql = GetTurnoverSql(ledgerAccountCode, subsidiaryAccountCode, detailAccountCode,
            costCenterAccountCode, projectAccountCode,
        fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear,
        types, states, issuerSystems, hasTurnover, hasBalance, selectionCriteria);

        // The type argument makes this call resolve to the generic base overload, not to the
        // non-generic GetAllAsync declared in this class.
        return await this.GetAllAsync<GroupAccountTurnoverDto>(sql, filter, pageNo, sort);
    }
    /// <summary>
    /// Builds exactly the same SQL as GetTurnoverAsync and hands it, together with actionFooter and
    /// filter, to GetActionFooterAsync. No page number or sort is supplied for the footer.
    /// </summary>
    public async Task<AccountTurnoverActionDto>
        GetTurnoverActionAsync(string actionFooter,
        long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types,
        IEnumerable<DocumentStateTurnover> states,
        IEnumerable<SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance,
        string? filter = null,
        string? selectionCriteria = null)
    {
        var sql = GetTurnoverSql(ledgerAccountCode, subsidiaryAccountCode, detailAccountCode,
            costCenterAccountCode, projectAccountCode,
        fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear,
        types, states, issuerSystems, hasTurnover, hasBalance, selectionCriteria);

        return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);
    }
    /// <summary>
    /// The balance columns rely on NULLIF. Let d be debit minus credit. If d is 60, ABS(d) is 60
    /// and -d is -60; they differ, so NULLIF keeps 60 for DebitBalance. If d is -60, ABS(d) equals
    /// -d, so NULLIF yields null and ISNULL turns it into 0. The ledger and subsidiary codes filter
    /// both the voucher lines and the list of groups, so only groups that own that account are
    /// returned. For example, fiscal years 1400 to 1402 give SalMali &gt;= 1400 AND SalMali &lt;=
    /// 1402.
    /// </summary>
    private string GetTurnoverSql(
        long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types,
        IEnumerable<DocumentStateTurnover> states,
        IEnumerable<SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance,
        string? selectionCriteria = null
        )
    {
        // Rows with no matching voucher lines come out with zero turnover and balance. Only the
        // larger side gets a balance: with debit 100 and credit 40 the difference is 60, so
        // DebitBalance is 60 and CreditBalance is 0. With debit 40 and credit 100, CreditBalance
        // is 60. With equal sides both are 0. The voucher state filter applies only when exactly
        // one of Temporary and Confirmed is requested; with both or neither, every state is
        // counted. Empty types or issuer systems become IN (-1) or IN ('-1') rather than an empty
        // IN list, while null types or issuer systems skip that filter. Equal fiscal years give an equality
        // test; otherwise each bound that is set applies on its own. Only active groups that reach
        // at least one subsidiary account through a ledger account are listed. The hasTurnover and
        // hasBalance filters run on the outer query, after the zero defaults, so they also drop
        // groups with no voucher lines.
        var sql = $@"SELECT * FROM (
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
           {(types != null ? $"AND CodeSanadType IN ({(types.Any() ? types.Select(x => (int)x).Join(",") : "-1")})" : "")}
           {(issuerSystems != null ? $"AND SystemSanad IN ({(issuerSystems.Any() ? issuerSystems.Select(x => "'" + GetSystemName(x) + "'").Join(",") : "'-1'")})" : "")}
           {(states != null && states.Contains(DocumentStateTurnover.Temp).Not() && states.Contains(DocumentStateTurnover.Certain) ? "AND Gatee = 1" : "")}
           {(states != null && states.Contains(DocumentStateTurnover.Certain).Not() && states.Contains(DocumentStateTurnover.Temp) ? "AND Gatee = 0" : "")}
           {(ledgerAccountCode != null ? $"AND CodeKol = {ledgerAccountCode}" : "")} 
           {(subsidiaryAccountCode != null ? $"AND Moain_No = {subsidiaryAccountCode}" : "")} 
           {(detailAccountCode != null ? $"AND hasab_no = {detailAccountCode}" : "")} 
           {(costCenterAccountCode != null ? $"AND Mhazineh_No = {costCenterAccountCode}" : "")} 
           {(projectAccountCode != null ? $"AND Project_No = {projectAccountCode}" : "")} 
           {(fromNumber != null ? $"AND Sanad_No >= {fromNumber}" : "")}
           {(toNumber != null ? $"AND Sanad_No <= {toNumber}" : "")}
           {(isFinalized != null ? $"AND IssanadUpdated = {isFinalized.ToInt(-1)}" : "")}
           {(fromFiscalYear != null && toFiscalYear == fromFiscalYear ? $"AND SalMali ={fromFiscalYear}" : "")}
           {(fromFiscalYear != null && toFiscalYear != fromFiscalYear ? $"AND SalMali >= {fromFiscalYear}" : "")}
           {(toFiscalYear != null && fromFiscalYear != toFiscalYear ? $"AND SalMali <= {toFiscalYear}" : "")}
           {(fromDate != null ? "AND Doc_DateM >= " + fromDate.GetSystemDateToSql() : "")}
           {(toDate != null ? "AND Doc_DateM <= " + toDate.GetSystemDateToSql() : "")}
           {(_branchCode != null ? $"AND CodeOwnerShobeh = {_branchCode}" : "")}
           {(selectionCriteria.IsNotEmpty() ? "AND Code_Group IN (" + ToCodeList(selectionCriteria!) + ")" : "")}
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
        return sql;
    }
    /// <summary>
    /// Every comma-separated entry is trimmed and parsed as a long, and empty entries are dropped.
    /// For example, " 12, 7,,30 " becomes "12,7,30". A non-numeric entry throws FormatException,
    /// and a value too large for a long throws OverflowException, before any SQL is run.
    /// </summary>
    private static string ToCodeList(string criteria) =>
        string.Join(",", criteria
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(x => long.Parse(x, NumberStyles.Integer, CultureInfo.InvariantCulture)
                .ToString(CultureInfo.InvariantCulture)));
    #endregion
}
