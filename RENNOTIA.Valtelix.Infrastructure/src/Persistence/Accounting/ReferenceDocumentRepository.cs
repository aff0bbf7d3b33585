/*
 * Stores and reads reference documents in the Hs_sanadMarja table through Dapper over the base
 * repository's connection context. Inserts fill in any missing code, number or daily code from
 * current table maxima. Updates, deletes and confirmation checks are scoped to one fiscal year.
 * GetAllAsync and GetActionAsync share the query from GetSql, which joins each document to its
 * debit and credit totals, its document count and its type name, and then hands the text to the
 * base class for filtering, sorting and paging or footer work. The login token's branch code is
 * read once, at construction, and limits which documents are counted.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Shared.Common.Utils;
using System.Data;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class ReferenceDocumentRepository : GenericRepository, IReferenceDocumentRepository
{
    #region Fields

    private ITranslate _translate;
    private ITokenHelper _tokenHelper;
    /// <summary>
    /// Null when the login has no branch; GetSql then counts documents from every branch.
    /// </summary>
    private readonly long? _branchCode;

    #endregion

    #region Constructor

    public ReferenceDocumentRepository(IConnectionContext connectionContext, ITranslate translate, ITokenHelper tokenHelper) : base(connectionContext)
    {
        this._translate = translate;
        this._tokenHelper = tokenHelper;
        _branchCode = this._tokenHelper.LoginInfo.BranchCode;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Only a Code, Number or DailyCode that is zero or negative gets a generated value; positive
    /// values are inserted as given. Code is bound as an output parameter, so a generated Code is
    /// written back into the entity after execution, while a generated Number or DailyCode is not.
    /// </summary>
    public async Task InsertAsync(ReferenceDocument entity)
    {
        var systemName = GetSystemName(entity.IssuerSystem);
        // Code is the table-wide maximum plus one, Number is the maximum within the fiscal year
        // plus one, and DailyCode is the maximum among documents of that fiscal year dated the
        // same calendar day plus one: for example, daily codes 1 and 2 on that day give 3.
        var insertSql = $@"
{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hs_sanadMarja ) " : "")}
{(entity.Number <= 0 ? " SET @Number = (SELECT ISNULL(MAX(CodeSanad),0)+1 FROM Hs_sanadMarja WHERE SalMali = @FiscalYear) " : "")}
{(entity.DailyCode <= 0 ? " SET @DailyCode = (SELECT ISNULL(MAX(Dailycode),0)+1 FROM Hs_sanadMarja WHERE SalMali = @FiscalYear AND CAST(Doc_DateM as date) = CAST(@Date as date)) " : "")}
INSERT INTO Hs_sanadMarja(
   Code,
   CodeSanad,
   Summery,
   Salmali,
   Doc_date,
   Reg_date,
   Doc_datem,
   Reg_datem,
   CodeSanadType,
   DailyCode,
   IsSanadUpdated,
   SystemSanad)
VALUES(
   @Code,
   @Number,
   @Summary,
   @FiscalYear,
   @DateFa,
   @RegDateFa,
   @Date,
   @RegDate,
   @Type,
   @DailyCode,
   @IsConfirmed,
   N'{systemName}')";

        _ = await _connectionContext.ExecuteScalarAsync<long>(
            insertSql,
            new DynamicParameters(entity).Output(entity, x => x.Code));
    }


    /// <summary>
    /// Writes the same confirmation flag as ChangeConfirmationStateAsync, but the codes, flag and
    /// fiscal year are placed straight into the SQL text instead of being bound.
    /// </summary>
    public async Task UpdateStateAsync(short fiscalYear, IEnumerable<long> codes, bool state)
    {

        var sql = $@"UPDATE Hs_sanadMarja 
SET IssanadUpdated = {state.ToInt()}
WHERE Code IN ({codes.Join(",")}) 
   AND SalMali = {fiscalYear}";

        _ = await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Confirmation is the IssanadUpdated flag that IsConfirmedAsync reads; only rows of the given
    /// fiscal year change.
    /// </summary>
    public async Task ChangeConfirmationStateAsync(short fiscalYear, IEnumerable<long> codes, bool confirmationState)
    {
        // Dapper expands the Codes sequence into a parameter list for the IN clause.
        const string sql = @"UPDATE Hs_sanadMarja 
SET IssanadUpdated = @State
WHERE Code IN @Codes 
   AND SalMali = @FiscalYear";

        _ = await _connectionContext.ExecuteAsync(sql, new { State = confirmationState.ToInt(), Codes = codes, FiscalYear = fiscalYear });
    }

    /// <summary>
    /// Removes only rows whose code is listed and whose fiscal year matches, so the same code in
    /// another year stays.
    /// </summary>
    public async Task DeleteAsync(IEnumerable<long> codes, short fiscalYear)
    {
        var sql = $@"DELETE Hs_sanadMarja 
WHERE Code IN ({codes.Join(",")}) 
   AND Salmali = {fiscalYear}";

        _ = await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Returns true when at least one listed document is confirmed, not only when all are. NOLOCK
    /// reads without shared locks, so the count can include uncommitted rows.
    /// </summary>
    public async Task<bool> IsConfirmedAsync(short fiscalYear, IEnumerable<long> codes)
    {
        var sql = $@"SELECT COUNT(*) 
FROM Hs_sanadMarja WITH(NOLOCK) 
WHERE Code IN ({codes.Join(",")})
   AND SalMali={fiscalYear} 
   AND IssanadUpdated = 1";

        var result = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return result > 0;
    }

    /// <summary>
    /// Only fromDate and toDate are passed as parameters; the fiscal year, state and selection
    /// codes are already written into the SQL text by GetSql.
    /// </summary>
    public async Task<ResultSet<ReferenceDocumentDto>> GetAllAsync(short fiscalYear,
                                                                    DateTime? fromDate = null,
                                                                    DateTime? toDate = null,
                                                                    bool? state = null,
                                                                    string? selectionCriteria = null,
                                                                    string? filter = null,
                                                                    string? sort = null,
                                                                    int pageNo = -1)
    {
        var sql = GetSql(fiscalYear,
                         fromDate,
                         toDate,
                         state,
                         selectionCriteria);

        return await GetAllAsync<ReferenceDocumentDto>(sqlCommand: sql,
                                                       filter: filter,
                                                       pageNo: pageNo,
                                                       sort: sort,
                                                       param: new { fromDate, toDate }
                                                       );
    }

    /// <summary>
    /// Uses the same query as GetAllAsync and lets the base class evaluate actionFooter over it,
    /// without paging or sorting.
    /// </summary>
    public async Task<ReferenceDocumentActionDto> GetActionAsync(string actionFooter,
                                                                      short fiscalYear,
                                                                      DateTime? fromDate = null,
                                                                      DateTime? toDate = null,
                                                                      bool? state = null,
                                                                      string? selectionCriteria = null,
                                                                      string? filter = null)
    {
        var sql = GetSql(fiscalYear,
                         fromDate,
                         toDate,
                         state,
                         selectionCriteria);

        return await GetActionFooterAsync<ReferenceDocumentActionDto>(actionFooter,
                                                                      sql,
                                                                      filter,
                                                                      new { fromDate,toDate });
    }

    /// <summary>
    /// The user code falls back to 0 when the token has no login info, and the key name tells the
    /// log that keyValue holds the code and the fiscal year.
    /// </summary>
    public async Task InsertLogAsync(string description,
                                     string operationName,
                                     string keyValue)
    {
        await InsertGeneralLogAsync(description: description,
                                        operationName: operationName,
                                        userCode: this._tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
                                        keyValue: keyValue,
                                        keyName: "Code;FiscalYear",
                                        tblName: this._translate.GetValue("سند مرجع"));
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Because all three joins are inner joins, a document is listed only when it has detail rows,
    /// has at least one TblSanad row (in the login branch, when one is set) and has a known type.
    /// </summary>
    private string GetSql(short fiscalYear,
                          DateTime? fromDate = null,
                          DateTime? toDate = null,
                          bool? confirmationState = null,
                          string? selectionCriteria = null)
    {
        // The issuer number comes from the lower-cased SystemSanad text and is not in CASE order
        // ('anbar' is 3, 'hogug' is 4); any other text gives 0 and an empty name. Debit and credit
        // are summed as bigint.
        var sql = $@"SELECT 
   IssuerSystem = 
       CASE 
           WHEN LOWER(SystemSanad) = 'hesab' THEN 1
           WHEN LOWER(SystemSanad) = 'trs' THEN 2
           WHEN LOWER(SystemSanad) = 'hogug' THEN 4
           WHEN LOWER(SystemSanad) = 'anbar' THEN 3
           WHEN LOWER(SystemSanad) = 'sale' THEN 5
           ELSE 0
       END,
   IssuerSystemName = 
       CASE 
           WHEN LOWER(SystemSanad) = 'hesab' THEN N'{_translate.GetValue("حسابداری")}'
           WHEN LOWER(SystemSanad) = 'trs' THEN N'{_translate.GetValue("دریافت و پرداخت")}'
           WHEN LOWER(SystemSanad) = 'hogug' THEN N'{_translate.GetValue("حقوق دستمزد")}'
           WHEN LOWER(SystemSanad) = 'anbar' THEN N'{_translate.GetValue("انبار")}'
           WHEN LOWER(SystemSanad) = 'sale' THEN N'{_translate.GetValue("خرید و فروش")}'
           ELSE ''
       END,
   Code = MA.Code,
   Number = CodeSanad,
   IsConfirmed = IsSanadUpdated,
   IsConfirmedName = CASE WHEN IssanadUpdated = 1 THEN N'{_translate.Confirmed}' ELSE N'{_translate.NotConfirmed}' END,
   Date = Doc_dateM,
   RegDate = Reg_dateM,
   Summary = Summery,
   DailyCode,
   SumDebit = SBD,
   SumCredit = SBS,
   FiscalYear = MA.SalMali,
   DocumentCount = Qty,
   Type = CodeSanadType,
   TypeName = ST.Name
FROM Hs_sanadMarja MA 
INNER JOIN (
   SELECT 
       CodeSanadMarja,
       SalMali,
       SBD = SUM(CAST(Badahkar as bigint)),
       SBS = SUM(CAST(Bastankar as bigint)) 
   FROM VTblDetail  
   GROUP BY CodeSanadMarja,SalMali 
   )Rz ON Rz.CodeSanadMarja = Ma.Code AND Rz.SalMali = Ma.SalMali 
INNER JOIN (
   SELECT 
       CodeSanadMarja,
       Qty = COUNT(*),
       SalMali
   FROM TblSanad
   WHERE 1=1
       {(this._branchCode.HasValue ? $" AND CodeOwnerShobeh = {this._branchCode}" : "")}
   GROUP BY CodeSanadMarja,SalMali
   )Sn ON Sn.CodeSanadMarja = Ma.Code AND Sn.SalMali = Ma.SalMali  
INNER JOIN HS_SanadTypes St ON St.Code = Ma.CodeSanadType 
WHERE Ma.SalMali = {fiscalYear}
   {(fromDate.HasValue ? " AND Doc_dateM >= @FromDate " : "")}
   {(toDate.HasValue ? "AND Doc_dateM <= @ToDate" : "")}
   {(confirmationState.HasValue ? "AND ISNULL(IssanadUpdated,0) = " + confirmationState.ToInt().ToString() : "")}
   {(selectionCriteria.IsNotEmpty() ? "AND MA.Code IN (" + ToCodeList(selectionCriteria!) + ")" : "")}";

        return sql;
    }

    /// <summary>
    /// Keeps only the entries that parse as long after trimming spaces and single quotes, so the
    /// list placed into the query holds numbers only. For example, "12, '7',abc,,5" becomes
    /// "12,7,5".
    /// </summary>
    private static string ToCodeList(string selectionCriteria)
    {
        var codes = selectionCriteria.Split(',', StringSplitOptions.RemoveEmptyEntries)
                                     .Select(x => long.TryParse(x.Trim(' ', '\''), out var code) ? code.ToString() : null)
                                     .Where(x => x != null);
        var list = string.Join(",", codes);
        // When no entry parses, "NULL" is returned, and the resulting IN (NULL) matches no row, so
        // the result is empty rather than unfiltered.
        return list.Length > 0 ? list : "NULL";
    }

    #endregion
}
