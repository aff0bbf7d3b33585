/*
 * Reads and writes cheque-book rows in DASTACHAK and the cancelled-sheet rows tied to them,
 * running SQL through the connection context inherited from GenericRepository. The private GetSql
 * builds one SELECT that GetAsync, GetAllAsync and GetItemsAsync reuse: it joins bank,
 * cash-account and print-form names and narrows rows to the logged-in branch.
 * GetAllSheetDetailsAsync expands a book's number range into one row per sheet and labels each
 * sheet from the cheque and cancellation rows.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.Persistence;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.ChequeBookAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class ChequeBookRepository : GenericRepository, IChequeBookRepository
{
    /// <summary>
    /// Supplies LoginInfo: the branch code used by GetSql and the user code written by
    /// InsertLogAsync.
    /// </summary>
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;
    public ChequeBookRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task InsertAsync(ChequeBook entity)
    {
        string sql =
        $@"{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM DASTACHAK ) " : "")}
INSERT INTO DASTACHAK(
   Code,
   Code_Bank,
   AzNo,
   TaNo,
   Tozihat,
   Name,
   PrintForm)
VALUES (
   @Code,
   @BankCode,
   @FromNumber,
   @ToNumber,
   @Summary,
   @Name,
   @PrintForm)";

        await _connectionContext.ExecuteAsync(sql,
                                              new DynamicParameters(entity)
                                              .Output(entity, x => x.Code));
    }

    /// <summary>
    /// Records one cancelled sheet, keyed by cheque-book code and cheque number, with the date and
    /// user taken from the entity.
    /// </summary>
    public async Task InsertCancelledChequeBookSheetAsync(CancelledChequeBookSheet cancelledChequeBookSheet)
    {
        string sql =
$@"INSERT INTO CancelledChequeBookSheet(
   ChequeBookCode,
   ChequeNumber,
   Date,
   [User]
)
VALUES(
   @ChequeBookCode,
   @ChequeNumber,
   @Date,
   @User
)";

        await _connectionContext.InsertAsync<CancelledChequeBookSheet>(sql, new DynamicParameters(cancelledChequeBookSheet), entityContext: cancelledChequeBookSheet);
    }

    /// <summary>
    /// Rewrites every editable column of the row matched by Code. Code itself never changes, and
    /// when no row matches, nothing is updated.
    /// </summary>
    public async Task UpdateAsync(ChequeBook entity)
    {
        string sql =
$@"UPDATE DASTACHAK 
SET Code_Bank = @BankCode,
    AzNo = @FromNumber,
    TaNo = @ToNumber,
    Tozihat = @Summary,
    Name = @Name,
    PrintForm = @PrintForm 
WHERE Code = @Code ";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $"DELETE FROM DASTACHAK WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Matches on book code and cheque number together, so only that one sheet's cancellation is
    /// removed and other sheets of the book stay cancelled.
    /// </summary>
    public async Task DeleteCancelledChequeBookSheetAsync(CancelledChequeBookSheet cancelledChequeBookSheet)
    {
        var sql = "DELETE CancelledChequeBookSheet WHERE ChequeBookCode = @ChequeBookCode AND ChequeNumber = @ChequeNumber";

        await _connectionContext.Delete2Async<CancelledChequeBookSheet>(sql, cancelledChequeBookSheet);
    }

    /// <summary>
    /// Returns null when no row matches, including a book whose bank row is missing (inner join) or
    /// whose cash account belongs to another branch.
    /// </summary>
    public async Task<ChequeBookDto> GetAsync(long code)
    {
        var sql = GetSql(code);

        return await _connectionContext.QueryFirstOrDefaultAsync<ChequeBookDto>(sql);
    }

    public async Task<ResultSet<ChequeBookSheetDetailDto>> GetAllSheetDetailsAsync(long code)
    {
        // The temp table is dropped first so a leftover from earlier work on the same connection
        // cannot make CREATE fail. The loop adds every number from AzNo to TaNo inclusive; 1001 to
        // 1005 gives five rows. For an unknown book, AzNo becomes 0 and TaNo becomes -1, so the
        // loop never runs and the result is empty. A sheet matched in CHAK gets state 1 even if a
        // cancellation also exists; a cancellation alone gives 2; otherwise 0.
        var sql =
$@"IF OBJECT_ID('tempdb..#TempChequeNumber') IS NOT NULL DROP TABLE #TempChequeNumber;
CREATE TABLE #TempChequeNumber
(
    ChequeNumber bigint
);

DECLARE @azno bigint,@tano bigint          
SET @azno = (SELECT azno FROM DastaChak WHERE code = @ChequeBookCode)
SET @tano = (SELECT tano FROM dastachak WHERE code = @ChequeBookCode)
IF  @azno IS NULL SET @azno=0  
IF  @tano IS NULL SET @tano=-1 
WHILE @tano >= @azno  
BEGIN 
    INSERT INTO #TempChequeNumber (ChequeNumber) VALUES (@azno) 
    SET @azno = @azno+1                         
END   

SELECT 
	Number = T1.ChequeNumber,
	CancelledDate = T3.[Date],
	CancelledUserCode = T3.[User],
	StateName = 
		CASE 
			WHEN T2.Code is not null THEN N'{_translate.GetValue("صادر شده")}'
			WHEN T3.ChequeNumber is not null THEN N'{_translate.GetValue("ابطال شده")}'
			ELSE N'{_translate.GetValue("آزاد")}'
		END,
   [State] = 
       CASE 
			WHEN T2.Code is not null THEN 1
			WHEN T3.ChequeNumber is not null THEN 2
			ELSE 0
		END,
	Amount = T2.Mablagh,
	DueDate = T2.Date_VosulM,
	CorrespondentCode = T2.Code_TarafH,
	CorrespondentName = T4.FullNameFamil
from #TempChequeNumber T1
LEFT JOIN CHAK T2 ON T2.Code_Dastachak = @ChequeBookCode AND T1.ChequeNumber = T2.Chk_No 
LEFT JOIN CancelledChequeBookSheet T3 on T3.ChequeBookCode = @ChequeBookCode AND T1.ChequeNumber = T3.ChequeNumber	
LEFT JOIN TarafHV T4 on T2.Code_TarafH = T4.Code
ORDER BY T1.ChequeNumber";

        // The anonymous object binds @ChequeBookCode, which the script uses in both lookups and
        // both joins.
        var items = await _connectionContext.QueryAsync<ChequeBookSheetDetailDto>(sql, new { ChequeBookCode = code });

        // RecordCount is the number of sheets in the range, because this result is not paged.
        return new ResultSet<ChequeBookSheetDetailDto>()
        {
            Result = items,
            RecordCount = items.Count()
        };
    }

    public async Task<ResultSet<ChequeBookDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1)
    {
        // Defaults the sort to Code when the caller gives none.
        sort ??= "Code";

        var sql = GetSql();
        return await GetAllAsync<ChequeBookDto>(sql: sql, filter: filter, pageNo: pageNo, sort: sort);
    }

    public async Task<ResultSet<ChequeBookItemsDto>> GetItemsAsync(
        string search = null,
        string selectedCode = null,
        long? currencyTypeCode = null,
        long? bankCode = null)
    {
        var sort = GetSortCombo(selectedCode, "Name", "Code");
        var filter = GetFilterCombo(search, "Code", "Name");

        // The optional currency and bank conditions extend GetSql's WHERE 1=1 clause. For example,
        // bankCode 7 adds AND D.Code_Bank = 7, and null values add nothing.
        var sql =
$@"{GetSql()}
{(currencyTypeCode is not null ? $" AND T.CodeArz = {currencyTypeCode}" : "")}
{(bankCode is not null ? $" AND D.Code_Bank = {bankCode}" : "")}";
        var nonSortableFields = "Code,Name,BankCode,BankName,FromNumber,ToNumber";

        // Always requests page 1 and passes the listed fields as fieldsToNotSort.
        return await GetAllAsync<ChequeBookItemsDto>(sql: sql, filter: filter, pageNo: 1, sort: sort, fieldsToNotSort: nonSortableFields, affiliatedQuery: null);
    }

    /// <summary>
    /// True when at least one cheque book references the bank.
    /// </summary>
    public async Task<bool> HasLinkBankAsync(long bankCode)
    {
        string sql = $"SELECT COUNT(*) FROM DASTACHAK WHERE Code_bank = {bankCode}";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
    }

    /// <summary>
    /// True when the given sheet of the book has a cancellation record.
    /// </summary>
    public async Task<bool> IsCancelledSheetAsync(long code, long chequeNumber)
    {
        var sql = $"SELECT COUNT(*) FROM CancelledChequeBookSheet WHERE ChequeBookCode = {code} AND ChequeNumber = {chequeNumber}";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
    }

    /// <summary>
    /// Logs user code 0 when there is no login info.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        await InsertGeneralLogAsync(
            description,
            operationName,
            _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
            keyValue,
            tableName: "Code",
            tableDesc: _translate.GetValue("دسته چک"));
    }

    /// <summary>
    /// Reads LoginInfo.BranchCode without a null check, so it needs a logged-in context. A positive
    /// branch keeps books whose bank has no cash account (T.Code null) or one in that branch. Print
    /// forms match D.PrintForm as text: rows from the external database use the bare code, and
    /// local rows use code, a dash and IsNew (code 5 with IsNew 1 gives '5-1'). Callers can append
    /// AND conditions because the query ends in WHERE 1=1.
    /// </summary>
    private string GetSql(long? code = null)
    {
        var branchCode = _tokenHelper.LoginInfo.BranchCode;
        return
$@"SELECT 
   D.Code,
   BankCode = D.Code_Bank,
   FromNumber = D.AzNo,
   ToNumber = D.TaNo,
   Summary = D.Tozihat,
   D.Name,
   D.PrintForm,
   BankName=B.Name,
   CurrencyCode = T.CodeArz,
   PrintFormName = Rp.Name
FROM DASTACHAK D 
INNER JOIN Bank B ON B.Code = D.Code_Bank 
LEFT JOIN Tbltafzili T ON T.Code = B.HesabNaghdi 
LEFT JOIN (
   SELECT 
       Code = CAST(Code AS varchar),
       Name = RepName 
   FROM [ValtelixPlusExtDbApp].dbo.Gn_tblReports 
   WHERE RepGrp = 'printchak'
       AND (Lang IS NULL OR Lang = 'Fa')
   UNION ALL 
   SELECT 
       Code = CAST(Code AS varchar) + N'-' + CAST(IsNew AS varchar(1)),
       Name = RepName
   FROM TblReports 
   WHERE RepGrp = 'printchak'
       AND (Lang IS NULL OR Lang = 'Fa')
   ) Rp ON Rp.Code = D.PrintForm
WHERE 1=1
   {(branchCode > 0 ? $" AND (T.Code IS NULL OR T.CodeShobeh = {branchCode})" : "")}
   {(code is not null ? $"AND D.Code ={code}" : "")}";
    }
}
