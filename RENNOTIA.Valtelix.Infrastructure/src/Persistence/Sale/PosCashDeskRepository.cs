/*
 * Stores and reads point-of-sale cash-desk sessions in Sl_PosSystemOpenClose. InsertAsync opens a
 * session, and CloseAsync ends it by setting FinishDate. While FinishDate is null the session
 * counts as open, which is the test GetCurrentAsync and GetSql use. The fiscal year and user code
 * are read from the login token once in the constructor. They scope GetCurrentAsync, and the year
 * also scopes every GetSql query. List and single-row reads share GetSql, which writes its filters
 * into the SQL text as literals.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PosCashDesk;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale
{
   internal sealed class PosCashDeskRepository : GenericRepository, IPosCashDeskRepository
   {
      /// <summary>
      /// GetSql writes this as a literal, so list and single-row reads only ever see sessions of
      /// the logged-in fiscal year.
      /// </summary>
      private readonly short _fiscalYear;
      /// <summary>
      /// Only GetCurrentAsync uses this, to find the caller's own open session; GetAllAsync takes
      /// the user as an argument instead.
      /// </summary>
      private readonly int _userCode;

      public PosCashDeskRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext) 
      {
         _fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
         _userCode = tokenHelper.LoginInfo.UserCode.ToInt();
      }

      public async Task InsertAsync(ShopCashDesk entity)
      {
         string sql = @"INSERT INTO Sl_PosSystemOpenClose(
   CodeLUser,
   StartDate,
   StartBalance,
   CodeAnbar,
   SalMali,
   CodeSaleCenter,
   Description,
   IsClosed) 
VALUES(
   @UserCode,
   @OpenDate,
   @InitialBalance,
   @StoreCode,
   @FiscalYear,
   @ShoppingCenterCode,
   @Summary,
   0)  
SET @Code = SCOPE_IDENTITY()";
         // Dapper's Output callback copies the @Code output value, set from SCOPE_IDENTITY, into
         // entity.Code after the command runs, so the caller gets the new key on the same object.
         // IsClosed starts at 0 and FinishDate is left unset, which makes the row count as open.
         await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
      }

      public async Task<ResultSet<PosCashDeskDto>> GetAllAsync(int? userCode, bool? isClosed = null, string? filter = null, string? sort = null, int pageNo = 0)
      {
         // A null userCode lists every user's sessions. isClosed true keeps closed ones, false
         // keeps open ones, and null keeps both. Filter, page and sort go on to the base
         // GetAllAsync.
         string sql = GetSql(userCode, isClosed);
         return await GetAllAsync<PosCashDeskDto>(sql, filter, pageNo, sort);
      }

      public async Task<PosCashDeskDto?> GetAsync(long code)
      {
         // GetSql still adds the fiscal-year condition, so a code that belongs to another year
         // yields null.
         string sql = GetSql(code:code);
         return await _connectionContext.QueryFirstOrDefaultAsync<PosCashDeskDto>(sql);
      }

      public async Task<PosCashDeskLiteDto?> GetCurrentAsync()
      {
         // With TOP 1 and no ORDER BY, any one of several open rows for this user and year can
         // come back; no open row gives null.
         string sql = @"SELECT TOP 1 
   Code,
   ShoppingCenterCode = CodeSaleCenter,
   StoreCode = CodeAnbar
FROM Sl_PosSystemOpenClose 
WHERE SalMali = @FiscalYear 
   AND CodeLUser = @UserCode
   AND FinishDate IS NULL ";
         return await _connectionContext.QueryFirstOrDefaultAsync<PosCashDeskLiteDto>(sql, new { FiscalYear = _fiscalYear, UserCode = _userCode });
      }

      public async Task<bool> HasLinkStoreAsync(long storeCode)
      {
         string sql = "SELECT COUNT(*) FROM Sl_PosSystemOpenClose WHERE CodeAnbar = @StoreCode";
         // Any session that ever used the store, open or closed, counts as a link.
         return await _connectionContext.ExecuteScalarAsync<long>(sql, new { StoreCode = storeCode }) > 0;
      }
      public async Task<IEnumerable<PosCashDeskLiteDto>> GetOpenCashDesksAsync()
      {
         // Unlike GetCurrentAsync there is no user or year condition, and TOP 1 caps the sequence
         // at one row.
         string sql = @"SELECT TOP 1 
   Code,
   ShoppingCenterCode = CodeSaleCenter,
   StoreCode = CodeAnbar
FROM Sl_PosSystemOpenClose 
WHERE 
   FinishDate IS NULL ";
         return await _connectionContext.QueryAsync<PosCashDeskLiteDto>(sql);
      }

      public async Task CloseAsync(long code, long cashDeskCode, DateTime closeDate)
      {
         // FinishDate is the marker that GetCurrentAsync and GetSql test, and IsClosed is set with
         // it. The cash desk code is stored in Trs_Sandogh.
         string sql = @"UPDATE Sl_PosSystemOpenClose
SET FinishDate = @CloseDate,
   Trs_Sandogh = @CashDeskCode,
   IsClosed = 1
WHERE Code = @Code";
         await _connectionContext.ExecuteAsync(sql, new { Code = code, CashDeskCode = cashDeskCode, CloseDate = closeDate });
      }

      /// <summary>
      /// Example: userCode 7, isClosed false and code null give WHERE SalMali = the fiscal year AND
      /// CodeLUser = 7 AND FinishDate IS NULL. Values are written into the text, which is why
      /// GetAsync passes no parameter object.
      /// </summary>
      private string GetSql(int? userCode = null, bool? isClosed = null, long? code = null)
      {
         return $@"SELECT 
   Code, 
   UserCode = CodeLUser,
   FiscalYear = SalMali,
   OpenDate = StartDate,
   CloseDate = FinishDate,
   InitialBalance = StartBalance,
   Summary = Description,
   ShoppingCenterCode = CodeSaleCenter,
   StoreCode = CodeAnbar,
   CashDeskCode = Trs_Sandogh,
   TrsDocumentSerial = Id_TrsSanad,
   ReturnedTrsDocumentSerial = Id_TrsSanadRet,
   IsClosed,
   CashClosed = Naghd_Inclose
FROM Sl_PosSystemOpenClose WITH(NOLOCK) 
WHERE SalMali = {_fiscalYear}
{(userCode.HasValue ? $"AND CodeLUser = {userCode}" : "")}
{(isClosed.HasValue && isClosed.Value ? "AND FinishDate IS NOT NULL" : "")}
{(isClosed.HasValue && !isClosed.Value ? "AND FinishDate IS NULL" : "")}
{(code.HasValue ? $"AND Code = {code}" : "")}";
      }
   }
}
