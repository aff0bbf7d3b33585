/*
 * Saves cheque books and their cancelled sheets, and reads books back as DTOs through the
 * connection context inherited from GenericRepository. Every read builds its query with GetSql.
 * GetSql joins the bank, the bank's account row and two print-form report lists. When the user's
 * BranchCode is positive, it keeps only that branch, so login info must be present before any
 * read. GetAllSheetDetailsAsync expands a book's number range into one row per sheet and marks
 * each sheet as issued, cancelled or free. Writes bind the entity's properties to SQL parameters
 * by name, so property names must match the @ placeholders.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.ChequeBookAggregate;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury
{
    internal sealed class ChequeBookRepository : GenericRepository, IChequeBookRepository
    {
        readonly ITokenHelper _tokenHelper;
        readonly ITranslate _translate;

        public ChequeBookRepository(
            IConnectionContext connectionContext,
            ITokenHelper tokenHelper,
            ITranslate translate)
            : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task InsertAsync(ChequeBook entity)
        {
            // When Code is zero or negative, the batch first sets @Code to one more than the
            // table's largest code. For example, a maximum of 41 gives 42, and an empty table
            // gives 1 through ISNULL. A positive Code is inserted exactly as the caller gave it.
            var sql = $@"{(entity.Code <= 0 ? @"SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM DASTACHAK ) " : "")}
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

            // Output registers Code as an output parameter, so after the command runs, the code
            // chosen in SQL is copied back onto entity.Code.
            await _connectionContext.ExecuteAsync(sql,
                new global::Dapper.DynamicParameters(entity)
                    .Output(entity, x => x.Code));
        }

        public async Task InsertCancelledChequeBookSheetAsync(CancelledChequeBookSheet cancelledChequeBookSheet)
        {
            var sql = @"INSERT INTO CancelledChequeBookSheet(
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

            await _connectionContext.InsertAsync<CancelledChequeBookSheet>(sql,
                new global::Dapper.DynamicParameters(cancelledChequeBookSheet),
                entity: cancelledChequeBookSheet);
        }

        public async Task UpdateAsync(ChequeBook entity)
        {
            // Code only selects the row and is never changed. A code with no matching row updates
            // nothing, and this statement raises no error for it.
            var sql = @"UPDATE DASTACHAK 
SET Code_Bank = @BankCode,
    AzNo = @FromNumber,
    TaNo = @ToNumber,
    Tozihat = @Summary,
    Name = @Name,
    PrintForm = @PrintForm 
WHERE Code = @Code ";

            await _connectionContext.ExecuteAsync(sql, new global::Dapper.DynamicParameters(entity));
        }

        public async Task DeleteAsync(long code)
        {
            var sql = $"DELETE FROM DASTACHAK WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task DeleteCancelledChequeBookSheetAsync(CancelledChequeBookSheet cancelledChequeBookSheet)
        {
            // Matching on both the book code and the cheque number removes the cancellation of
            // that one sheet only.
            var sql = @"DELETE CancelledChequeBookSheet WHERE ChequeBookCode = @ChequeBookCode AND ChequeNumber = @ChequeNumber";
            await _connectionContext.Delete2Async<CancelledChequeBookSheet>(sql, cancelledChequeBookSheet);
        }
        public async Task<ChequeBookDto> GetAsync(long code)
        {
            // GetSql appends the code condition. The INNER JOIN on Bank and the branch filter mean
            // a book with no matching bank, or one outside the user's branch, comes back as null,
            // just like a missing code.
            var sql = GetSql(code);
            return await _connectionContext.QueryFirstOrDefaultAsync<ChequeBookDto>(sql);
        }

        public async Task<ResultSet<ChequeBookSheetDetailDto>> GetAllSheetDetailsAsync(long code)
        {
            // The temp table is dropped if it already exists, so a second run on the same
            // connection does not fail at CREATE. A null AzNo becomes 0 and a null TaNo becomes
            // -1, so a missing book runs the loop zero times and returns no rows. AzNo 100 with
            // TaNo 102 yields sheets 100, 101 and 102. A matching CHAK row wins: the sheet is
            // issued (1) even if it is also listed as cancelled. Otherwise a cancellation row
            // gives 2, and anything else is free (0).
            var sql =
@"IF OBJECT_ID('tempdb..#TempChequeNumber') IS NOT NULL DROP TABLE #TempChequeNumber;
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
			WHEN T2.Code is not null THEN @IssuedStateName
			WHEN T3.ChequeNumber is not null THEN @CancelledStateName
			ELSE @FreeStateName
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

            // The three state labels go through _translate, so StateName holds display text while
            // State carries the fixed numeric code.
            var result = await _connectionContext.QueryAsync<ChequeBookSheetDetailDto>(sql, param: new
            {
                ChequeBookCode = code,
                IssuedStateName = _translate.GetValue("صادر شده"),
                CancelledStateName = _translate.GetValue("ابطال شده"),
                FreeStateName = _translate.GetValue("آزاد")
            });
            // RecordCount is the number of rows returned, one per sheet in the range; this query
            // applies no paging.
            return new ResultSet<ChequeBookSheetDetailDto> { Result = result, RecordCount = result.Count() };
        }

        public async Task<ResultSet<ChequeBookDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1)
        {
            // Without a caller-given sort, rows are ordered by Code.
            sort ??= "Code";
            var sql = GetSql();

            return await GetAllAsync<ChequeBookDto>(sql, filter, pageNo, sort);
        }

        public async Task<ResultSet<ChequeBookItemsDto>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null,
            long? currencyTypeCode = null,
            long? bankCode = null)
        {
            var mainSortCombo = GetSortCombo(selectedCode, "Name", "Code");
            var mainFilterCombo = GetFilterCombo(search, "Code", "Name");

            // These optional conditions follow GetSql's WHERE 1=1 clauses as extra AND terms. T is
            // left-joined, so when currencyTypeCode is given, books whose bank has no account row
            // drop out, because a null CodeArz never equals a value.
            string sql =
$@"{GetSql()}
{(currencyTypeCode.HasValue ? $" AND T.CodeArz = {currencyTypeCode}" : "")}
{(bankCode.HasValue ? $" AND D.Code_Bank = {bankCode}" : "")}";

            string fields = "Code,Name,BankCode,BankName,FromNumber,ToNumber";

            return await GetAllAsync<ChequeBookItemsDto>(sql, mainFilterCombo, 1, mainSortCombo, fields: fields);
        }

        public async Task<bool> HasLinkBankAsync(long bankCode)
        {
            // Returns true when at least one cheque book references the bank.
            var sql = $"SELECT COUNT(*) FROM DASTACHAK WHERE Code_bank = {bankCode}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        public async Task<bool> IsCancelledSheetAsync(long code, long chequeNumber)
        {
            var sql = $"SELECT COUNT(*) FROM CancelledChequeBookSheet WHERE ChequeBookCode = {code} AND ChequeNumber = {chequeNumber}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        public async Task InsertLogAsync(
            string description,
            string operationName,
            string? keyValue)
        {
            // The user code is 0 when there is no login info. Otherwise it is UserCode converted
            // by ToInt, with -1 as ToInt's fallback argument.
            await InsertGeneralLogAsync(
                description,
                operationName,
                _tokenHelper.LoginInfo is null ? 0 : _tokenHelper.LoginInfo.UserCode.ToInt(-1),
                keyValue,
                "Code",
                _translate.GetValue("دسته چک"));
        }

        /// <summary>
        /// LoginInfo is read without a null check, unlike in InsertLogAsync, so every read needs an
        /// authenticated context. Rows whose bank has no account row (T.Code IS NULL) pass the
        /// branch filter. Print-form names come from two report lists. The second list builds codes
        /// such as "5-1" from Code and IsNew. A PrintForm value matching neither list leaves
        /// PrintFormName null. WHERE 1=1 lets callers append AND conditions directly.
        /// </summary>
        string GetSql(long? code = null)
        {
            var branchCode = _tokenHelper.LoginInfo.BranchCode;
            return $@"SELECT 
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
   {(code.HasValue ? $"AND D.Code ={code}" : "")}";
        }
    }
}
