/*
 * Stores and reads POS open/close rows in Sl_PosSystemOpenClose through Dapper calls on the
 * connection context inherited from GenericRepository. The login's fiscal year and user code are
 * read once, when the repository is built. The fiscal year scopes every query built by GetSql, and
 * both values scope GetCurrentAsync. InsertAsync writes a new row with IsClosed = 0 and copies the
 * generated identity back into the entity. List and single-row reads share one SELECT from GetSql,
 * with optional filters appended.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PosCashDesk;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class PosCashDeskRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : GenericRepository(connectionContext),
   IPosCashDeskRepository
{
   /// <summary>
   /// Both casts require tokenHelper.LoginInfo to be a LoginInfoModel, otherwise construction
   /// throws InvalidCastException. The two values stay fixed for the lifetime of the instance.
   /// </summary>
   private readonly short _fiscalYear = ((LoginInfoModel)tokenHelper.LoginInfo).CurrentYear.ToShort(-1);
   private readonly int _userCode = ((LoginInfoModel)tokenHelper.LoginInfo).UserCode.ToInt(-1);

   public async Task InsertAsync(ShopCashDesk entity)
   {
      const string sql = """
      INSERT INTO Sl_PosSystemOpenClose(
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
      SET @Code = SCOPE_IDENTITY()
      """;

      // Output registers Code as an output parameter and writes the SCOPE_IDENTITY value back into
      // entity.Code once the command completes.
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
   }

   public async Task<ResultSet<PosCashDeskDto>> GetAllAsync(int? userCode, bool? isClosed = null, string filter = null, string sort = null, int pageNo = 0)
   {
      // Whether a row counts as open or closed is decided by FinishDate, not by the IsClosed
      // column: true keeps only rows that have a FinishDate, and null applies no such filter.
      var sql = GetSql(userCode, isClosed);
      return await this.GetAllAsync<PosCashDeskDto>(sql, filter, pageNo, sort);
   }

   public async Task<PosCashDeskDto> GetAsync(long code)
   {
      var sql = GetSql(code: code);
      // Yields null when no row has this code in the login's fiscal year.
      return await _connectionContext.QueryFirstOrDefaultAsync<PosCashDeskDto>(sql);
   }

   public async Task<PosCashDeskLiteDto> GetCurrentAsync()
   {
      // The caller's open row is the one with no FinishDate in the login's fiscal year; null is
      // returned when none exists.
      var sql = $"""
      SELECT TOP 1 
         Code,
         ShoppingCenterCode = CodeSaleCenter,
         StoreCode = CodeAnbar
      FROM Sl_PosSystemOpenClose 
      WHERE SalMali = {_fiscalYear} 
         AND CodeLUser = {_userCode}
         AND FinishDate IS NULL 
      """;

      return await _connectionContext.QueryFirstOrDefaultAsync<PosCashDeskLiteDto>(sql);
   }

   public async Task<bool> HasLinkStoreAsync(long storeCode)
   {
      string sql = $"SELECT COUNT(*) FROM Sl_PosSystemOpenClose WHERE CodeAnbar = {storeCode}";
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0L;
   }

   public async Task<IEnumerable<PosCashDeskLiteDto>> GetOpenCashDesksAsync()
   {
      // Unlike GetCurrentAsync, no user or fiscal-year filter applies here, and TOP 1 limits the
      // returned sequence to at most one row.
      var sql = $"""
      SELECT TOP 1 
         Code,
         ShoppingCenterCode = CodeSaleCenter,
         StoreCode = CodeAnbar
      FROM Sl_PosSystemOpenClose 
      WHERE 
         FinishDate IS NULL 
      """;

      return await _connectionContext.QueryAsync<PosCashDeskLiteDto>(sql);
   }

   /// <summary>
   /// Each optional filter becomes an AND fragment or an empty string. For example, userCode 5 with
   /// isClosed true gives WHERE SalMali = &lt;fiscal year&gt; AND CodeLUser = 5 AND FinishDate IS
   /// NOT NULL.
   /// </summary>
   private string GetSql(int? userCode = null, bool? isClosed = null, long? code = null)
   => $"""
      SELECT 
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
      {(isClosed.HasValue && isClosed.Value.Not() ? "AND FinishDate IS NULL" : "")}
      {(code.HasValue ? $"AND Code = {code}" : "")}
      """;
}
