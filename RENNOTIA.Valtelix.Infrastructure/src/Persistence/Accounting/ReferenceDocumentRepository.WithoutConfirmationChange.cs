/*
 * Stores and reads reference-document header rows in Hs_sanadMarja, each tied to a fiscal year.
 * Inserts can number a row themselves, and only the row's Code is written back to the entity.
 * Batch methods set, delete or test the confirmation flag for a list of codes within one fiscal
 * year. GetSql builds the one query behind both the paged list and the action footer. That query
 * joins debit/credit totals and document counts, and can be limited to the logged-in user's
 * branch.
 */
using AutoMapper;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Domain.Entities.Accounting;

using static RENNOTIA.Valtelix.Infrastructure.Persistence.ConnectionContext.ConnectionContext;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class ReferenceDocumentRepository : GenericRepository, IReferenceDocumentRepository
{
    #region Ctor

    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Read once from the login info when the repository is built, so every query from this
    /// instance uses the same branch; null means no branch filter is applied.
    /// </summary>
    private readonly long? _branchCode;

    public ReferenceDocumentRepository(
        IConnectionContext connectionContext,
        ITranslate translate,
        ITokenHelper tokenHelper) : base(connectionContext)
    {
        _translate = translate;
        _tokenHelper = tokenHelper;
        _branchCode = _tokenHelper.LoginInfo.BranchCode;
    }

    #endregion

    #region Methods

    public async Task InsertAsync(ReferenceDocument entity)
    {
        // The system name is placed in the SQL as an N'' string literal, not passed as a
        // parameter.
        var issuerSystemName = GetSystemName((entity.IssuerSystem));

        // Each number that is zero or below is filled in by the SQL itself as the current maximum
        // plus one. Code is counted over the whole table, Number within @FiscalYear, and DailyCode
        // within @FiscalYear and the same calendar day as @Date. For example, if the largest Code
        // is 41 and entity.Code is 0, the row is stored with Code 42.
        var sql = $@"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hs_sanadMarja ) " : "")}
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
   N'{issuerSystemName}')";

        // The scalar result is discarded. The Output registration copies @Code back into
        // entity.Code after the command runs, so a generated code is visible to the caller. A
        // generated Number or DailyCode is not copied back.
        await _connectionContext.ExecuteScalarAsync<long>(
                  sql,
                  new DynamicParameters(entity).Output(entity, x => x.Code));
    }


    /// <summary>
    /// The codes are joined directly into the IN list, so the sequence must not be empty. Only rows
    /// in the given fiscal year are changed.
    /// </summary>
    public async Task UpdateStateAsync(short fiscalYear, IEnumerable<long> codes, bool state)
    {
        string sql = $@"UPDATE Hs_sanadMarja 
SET IssanadUpdated = {state.ToInt()}
WHERE Code IN ({codes.Join(",")}) 
   AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Like UpdateStateAsync, the codes go straight into the IN list and matching is limited to the
    /// given fiscal year.
    /// </summary>
    public async Task DeleteAsync(IEnumerable<long> codes, short fiscalYear)
    {
        string sql = $@"DELETE Hs_sanadMarja 
WHERE Code IN ({codes.Join(",")}) 
   AND Salmali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Returns true when at least one of the codes is confirmed, not only when all of them are.
    /// NOLOCK reads without taking shared locks.
    /// </summary>
    public async Task<bool> IsConfirmedAsync(short fiscalYear, IEnumerable<long> codes)
    {
        string sql = $@"SELECT COUNT(*) 
FROM Hs_sanadMarja WITH(NOLOCK) 
WHERE Code IN ({codes.Join(",")})
   AND SalMali={fiscalYear} 
   AND IssanadUpdated = 1";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
    }


    public async Task<ResultSet<ReferenceDocumentDto>> GetAllAsync(
         short fiscalYear,
         DateTime? fromDate = null,
         DateTime? toDate = null,
         bool? state = null,
         string? selectionCriteria = null,
         string? filter = null,
         string? sort = null, int pageNo = -1)
    {
        string? sql = GetSql(fiscalYear, fromDate, toDate, state, selectionCriteria);

        var resultSet = await GetAllAsync<ReferenceDocumentDto>(
            sql,
            filter: filter,
            pageNo: pageNo,
            sort: sort,
            args: new { FromDate = fromDate, ToDate = toDate });

        return resultSet;
    }


    /// <summary>
    /// Builds the same query as GetAllAsync, so the footer is computed over the same row set that
    /// the list shows.
    /// </summary>
    public async Task<ReferenceDocumentActionDto> GetActionAsync(
    string actionFooter,
    short fiscalYear,
    DateTime? fromDate = null,
    DateTime? toDate = null,
    bool? state = null,
    string? selectionCriteria = null,
    string? filter = null)
    {
        string? sql = GetSql(fiscalYear, fromDate, toDate, state, selectionCriteria);

        var resultAction = await GetActionFooterAsync<ReferenceDocumentActionDto>(
            actionFooter,
            sql,
            filter: filter,
            args: new { FromDate = fromDate, ToDate = toDate });

        return resultAction;
    }

    /// <summary>
    /// Records the current user's code and the composite key field names "Code;FiscalYear" with the
    /// given key value.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        await InsertGeneralLogAsync(description,
                                    operationName,
                                    _tokenHelper.LoginInfo.UserCode.ToInt(),
                                    keyValue, "Code;FiscalYear",
                                    _translate.GetValue("سند مرجع"), "");
    }

    #endregion

    #region Private Method

    /// <summary>
    /// Turns SystemSanad text into a numeric IssuerSystem and a translated name; unknown text gives
    /// 0 and an empty name. All joins are inner joins, so a reference document appears only if it
    /// has detail rows in VTblDetail and at least one TblSanad row. When a branch is set, those
    /// rows must also belong to that branch. Debit and credit amounts are cast to bigint before
    /// they are summed. The confirmation filter treats a NULL flag as 0.
    /// </summary>
    private string? GetSql(
        short fiscalYear,
        DateTime? fromDate = null,
        DateTime? toDate = null,
        bool? confirmationState = null,
        string? selectionCriteria = null)
    {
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
       {(_branchCode is not null ? $@" AND CodeOwnerShobeh = {_branchCode}" : "")}
   GROUP BY CodeSanadMarja,SalMali
   )Sn ON Sn.CodeSanadMarja = Ma.Code AND Sn.SalMali = Ma.SalMali  
INNER JOIN HS_SanadTypes St ON St.Code = Ma.CodeSanadType 
WHERE Ma.SalMali = {fiscalYear}
   {(fromDate is not null ? $@" AND Doc_dateM >= @FromDate " : "")}
   {(toDate is not null ? $@"AND Doc_dateM <= @ToDate" : "")}
   {(confirmationState is not null ? $@"AND ISNULL(IssanadUpdated,0) = {confirmationState.ToInt()}" : "")}
   {(selectionCriteria.IsNotEmpty() ? $@"AND MA.Code IN ({ToCodeList(selectionCriteria)})" : "")}";

        return sql;
    }

    /// <summary>
    /// Keeps only the comma-separated parts that parse as long after trimming. For example, "12,
    /// x,7" gives "12,7". If nothing parses, it returns "NULL", so IN (NULL) matches no rows.
    /// </summary>
    private static string ToCodeList(string? selectionCriteria)
    {
        var codes = (selectionCriteria ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries)
            .Select(x => long.TryParse(x.Trim(), out var code) ? (long?)code : null)
            .Where(x => x is not null)
            .ToList();

        return codes.Count > 0 ? string.Join(",", codes) : "NULL";
    }
    

    #endregion
}
