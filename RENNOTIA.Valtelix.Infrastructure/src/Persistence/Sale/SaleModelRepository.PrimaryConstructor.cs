/*
 * Maintains sale models: one Sl_SaleModel header per model, plus link rows in Sl_SaleModel_User,
 * Sl_SaleModel_Pos and Sl_SaleModel_Wallet. InsertAsync lets the SQL pick the next code and copies
 * it back into the entity. Only then does SaveChildrenAsync write the links, because it needs that
 * code. UpdateAsync rewrites the header, deletes every link of the model and reinserts the
 * entity's current lists, so links are replaced wholesale rather than merged. Reads share the
 * header SELECT from getSql; GetAsync adds the three link lists, while GetSaleModelAsync and
 * GetAllAsync return headers only.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class SaleModelRepository(IConnectionContext connectionContext)
   : GenericRepository(connectionContext), ISaleModelRepository
{
   public async Task InsertAsync(SaleModel entity)
   {
      // The new code is MAX(Code)+1, or 1 on an empty table because ISNULL turns NULL into 0; with
      // codes up to 12 the model gets 13. The entity's HasTrackingCode value is stored in the
      // HasPager column, and reads alias it back.
      const string sql = """
      SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Sl_SaleModel)
      INSERT INTO Sl_SaleModel(
          Code,
          Name,
          DocumentTypeCode,
          CashDeskCode,
          ShoppingCenterCode,
          ReserveDocumentTypeCode,
          HasServiceCharge,
          ServiceChargeIsPercent,
          ServiceChargeAmount,
          MaxCashAmount,
          CanPayByCash,
          CanPayByPos,
          CanPayByGateway,
          CanPayByWallet,
          CanPayByDebit,
          HasPriceList0,
          HasPriceList1,
          HasPriceList2,
          HasPriceList3,
          HasPriceList4,
          HasPriceList5,
          HasPriceList6,
          HasPager)
      VALUES(
          @Code,
          @Name,
          @DocumentTypeCode,
          @CashDeskCode,
          @ShoppingCenterCode,
          @ReserveDocumentTypeCode,
          @HasServiceCharge,
          @ServiceChargeIsPercent,
          @ServiceChargeAmount,
          @MaxCashAmount,
          @CanPayByCash,
          @CanPayByPos,
          @CanPayByGateway,
          @CanPayByWallet,
          @CanPayByDebit,
          @HasPriceList0,
          @HasPriceList1,
          @HasPriceList2,
          @HasPriceList3,
          @HasPriceList4,
          @HasPriceList5,
          @HasPriceList6,
          @HasTrackingCode)
      """;

      // Output writes the @Code chosen in the SQL back into entity.Code, which SaveChildrenAsync
      // then uses as the SaleModelCode of every link row.
      await _connectionContext.ExecuteAsync(sql, 
         new DynamicParameters(entity).Output(entity, x => x.Code)
      );

      await SaveChildrenAsync(entity);
   }

   public async Task UpdateAsync(SaleModel entity)
   {
      const string sql = """
      UPDATE Sl_SaleModel SET
         Name = @Name,
         DocumentTypeCode = @DocumentTypeCode,
         CashDeskCode = @CashDeskCode,
         ShoppingCenterCode = @ShoppingCenterCode,
         ReserveDocumentTypeCode = @ReserveDocumentTypeCode,
         HasServiceCharge = @HasServiceCharge,
         ServiceChargeIsPercent = @ServiceChargeIsPercent,
         ServiceChargeAmount = @ServiceChargeAmount,
         MaxCashAmount = @MaxCashAmount,
         CanPayByCash = @CanPayByCash,
         CanPayByPos = @CanPayByPos,
         CanPayByGateway = @CanPayByGateway,
         CanPayByWallet = @CanPayByWallet,
         CanPayByDebit = @CanPayByDebit,
         HasPriceList0 = @HasPriceList0,
         HasPriceList1 = @HasPriceList1,
         HasPriceList2 = @HasPriceList2,
         HasPriceList3 = @HasPriceList3,
         HasPriceList4 = @HasPriceList4,
         HasPriceList5 = @HasPriceList5,
         HasPriceList6 = @HasPriceList6,
         HasPager = @HasTrackingCode
      WHERE Code = @Code
      """;

      // Rows are matched by Code; if none matches, the header stays unchanged, but the links below
      // are still deleted and reinserted.
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

      // Clearing all three link tables first makes the stored links equal the entity's lists. A
      // null list on the entity leaves that link table empty for this model, because
      // SaveChildrenAsync skips it.
      await DeleteUserAsync(entity.Code);
      await DeletePosAsync(entity.Code);
      await DeleteWalletAsync(entity.Code);

      await SaveChildrenAsync(entity);
   }

   public async Task DeleteAsync(short code)
   {
      // Link rows of all three kinds go first, then the header. No existence check runs, so an
      // unknown code deletes nothing.
      await DeleteUserAsync(code);
      await DeletePosAsync(code);
      await DeleteWalletAsync(code);

      string sql = $"DELETE Sl_SaleModel WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<bool> IsUsedAsync(short code)
   {
      // Returns true when any Factor or Gn_AutoPrint row references the code; the CASE yields 1 or
      // 0, which ExecuteScalar converts to bool.
      var sql = $"""
        SELECT CASE
           WHEN EXISTS(SELECT 1 FROM Factor WITH(NOLOCK) WHERE SaleModelCode = {code}) THEN 1
           WHEN EXISTS(SELECT 1 FROM Gn_AutoPrint WITH(NOLOCK) WHERE SaleModelCode = {code}) THEN 1
           ELSE 0
        END
        """;

      return await _connectionContext.ExecuteScalarAsync<bool>(sql);
   }

   /* check factor usage only,
    * doesn't check if it's used in gn_autoprint or not
    */
   public async Task<bool> IsUsedInFactorAsync(short code)
   {
      var sql = $"""
         SELECT CASE WHEN EXISTS(
            SELECT 1 FROM Factor WITH(NOLOCK) WHERE SaleModelCode = {code}
         ) THEN 1 ELSE 0 END
         """;

      return await _connectionContext.ExecuteScalarAsync<bool>(sql);
   }

   public async Task<SaleModelDto> GetAsync(short code)
   {
      var sql = getSql(code);
      SaleModelDto result = await _connectionContext.QueryFirstOrDefaultAsync<SaleModelDto>(sql);

      // Null means getSql matched no header, which also happens when the model's DocumentTypeCode
      // has no FactorTypes row. The link lists are loaded only for a found model, through three
      // further queries.
      if (result != null)
      {
         result.Users = await GetUsersAsync(code);
         result.Poses = await GetPosesAsync(code);
         result.Wallets = await GetWalletsAsync(code);
      }

      return result;
   }

   public async Task<SaleModelDto> GetSaleModelAsync(short code)
   {
      var sql = getSql(code);
      // Runs the same header query as GetAsync, but Users, Poses and Wallets are not loaded.
      return await _connectionContext.QueryFirstOrDefaultAsync<SaleModelDto>(sql);
   }

   public async Task<ResultSet<SaleModelHeaderDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1)
   {
      var sql = getSql();
      return await this.GetAllAsync<SaleModelHeaderDto>(sql, filter, pageNo, sort);
   }

   public async Task<IEnumerable<short>> GetValidByUserAsync(int userCode)
   {
      var sql = $"""
      SELECT 
         su.SaleModelCode,sl.*
      FROM Sl_SaleModel_User su INNER JOIN Sl_SaleModel sl on sl.Code=su.SaleModelCode        
      WHERE UserCode = {userCode}
      """;

      // Dapper maps a simple type such as short from the first column, so only SaleModelCode is
      // used and the sl.* columns are ignored. Links whose Sl_SaleModel row is missing are dropped
      // by the INNER JOIN.
      return await _connectionContext.QueryAsync<short>(sql);
   }

   public async Task<IEnumerable<SaleModelHeaderDto>> GetValidSaleModelByUserAsync(int userCode)
   {
      // FactorTypes is LEFT JOINed here, unlike in getSql, so a model whose DocumentTypeCode has
      // no match still appears, with a null DocumentTypeName.
      var sql = $"""
      SELECT 
         Sl.Code,
         Sl.Name,
         CashDeskCode = Sl.CashDeskCode,
         ShoppingCenterCode = Sl.ShoppingCenterCode,
         DocumentTypeCode = Sl.DocumentTypeCode,
         DocumentTypeName = Ft.Name,
         ReserveDocumentTypeCode = Sl.ReserveDocumentTypeCode,
         ReserveDocumentTypeName = Ft2.Name,
         HasServiceCharge = Sl.HasServiceCharge,
         ServiceChargeIsPercent = Sl.ServiceChargeIsPercent,
         ServiceChargeAmount = Sl.ServiceChargeAmount,
         HasTrackingCode = Sl.HasPager,
         MaxCashAmount = Sl.MaxCashAmount,
         CanPayByCash = Sl.CanPayByCash,
         CanPayByPos = Sl.CanPayByPos,
         CanPayByGateway = Sl.CanPayByGateway,
         CanPayByWallet = Sl.CanPayByWallet,
         CanPayByDebit = Sl.CanPayByDebit,
         HasPriceList0 = Sl.HasPriceList0,
         HasPriceList1 = Sl.HasPriceList1,
         HasPriceList2 = Sl.HasPriceList2,
         HasPriceList3 = Sl.HasPriceList3,
         HasPriceList4 = Sl.HasPriceList4,
         HasPriceList5 = Sl.HasPriceList5,
         HasPriceList6 = Sl.HasPriceList6
      FROM Sl_SaleModel_User Su
      INNER JOIN Sl_SaleModel Sl ON Sl.Code = Su.SaleModelCode
      LEFT JOIN FactorTypes FT ON Ft.Code = Sl.DocumentTypeCode
      LEFT JOIN FactorTypes FT2 ON FT2.Code = Sl.ReserveDocumentTypeCode
      WHERE Su.UserCode = {userCode}
      """;

      return await _connectionContext.QueryAsync<SaleModelHeaderDto>(sql);
   }

   /// <summary>
   /// Lists are written in the order users, POS codes, wallets, each element as its own INSERT. A
   /// null list is skipped, and this code does no de-duplication.
   /// </summary>
   private async Task SaveChildrenAsync(SaleModel entity)
   {
      if (entity.Users != null)
      {
         foreach (var user in entity.Users)
            await InsertUserAsync(user, entity.Code);
      }

      if (entity.Poses != null)
      {
         foreach (var pos in entity.Poses)
            await InsertPosAsync(pos, entity.Code);
      }

      if (entity.Wallets != null)
      {
         foreach (var wallet in entity.Wallets)
            await InsertWalletAsync(wallet, entity.Code);
      }
   }

   private async Task InsertUserAsync(SaleModel_User entity, short saleModelCode)
   {
      // The parent code comes from the saleModelCode argument, so the element itself needs only
      // its UserCode.
      var sql = $"""
      INSERT INTO Sl_SaleModel_User(
         SaleModelCode,
         UserCode)
      VALUES(
         {saleModelCode},
         {entity.UserCode})
      """;

      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task InsertPosAsync(SaleModel_Pos entity, short saleModelCode)
   {
      var sql = $"""
      INSERT INTO Sl_SaleModel_Pos(
         SaleModelCode,
         PosCode)
      VALUES(
         {saleModelCode},
         {entity.PosCode})
      """;

      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task InsertWalletAsync(SaleModel_Wallet entity, short saleModelCode)
   {
      var sql = $"""
      INSERT INTO Sl_SaleModel_Wallet(
         SaleModelCode,
         WalletCode)
      VALUES(
         {saleModelCode},
         {entity.WalletCode})
      """;

      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task DeleteUserAsync(short saleModelCode)
   {
      string sql = $"DELETE Sl_SaleModel_User WHERE SaleModelCode = {saleModelCode}";
      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task DeletePosAsync(short saleModelCode)
   {
      string sql = $"DELETE Sl_SaleModel_Pos WHERE SaleModelCode = {saleModelCode}";
      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task DeleteWalletAsync(short saleModelCode)
   {
      string sql = $"DELETE Sl_SaleModel_Wallet WHERE SaleModelCode = {saleModelCode}";
      await _connectionContext.ExecuteAsync(sql);
   }

   /// <summary>
   /// The INNER JOIN to LUsers leaves out any linked UserCode with no LUsers row; results map to
   /// CodeNameModel through the Code and Name aliases.
   /// </summary>
   private async Task<IEnumerable<CodeNameModel>> GetUsersAsync(short saleModelCode)
   {
      var sql = $"""
      SELECT
         Code = U.UserCode,
         Name = L.UserName
      FROM Sl_SaleModel_User U
      INNER JOIN LUsers L ON U.UserCode = L.UserCode
      WHERE U.SaleModelCode = {saleModelCode}
      """;

      return await _connectionContext.QueryAsync<CodeNameModel>(sql);
   }

   /// <summary>
   /// POS codes are resolved against the Bank table; a code with no Bank row is left out.
   /// </summary>
   private async Task<IEnumerable<CodeNameModel>> GetPosesAsync(short saleModelCode)
   {
      var sql = $"""
      SELECT
         Code = U.PosCode,
         Name = L.Name
      FROM Sl_SaleModel_Pos U
      INNER JOIN Bank L ON U.PosCode = L.Code
      WHERE U.SaleModelCode = {saleModelCode}
      """;

      return await _connectionContext.QueryAsync<CodeNameModel>(sql);
   }

   /// <summary>
   /// Wallet codes are resolved against the same Bank table as POS codes, and unmatched codes are
   /// left out in the same way.
   /// </summary>
   private async Task<IEnumerable<CodeNameModel>> GetWalletsAsync(short saleModelCode)
   {
      var sql = $"""
      SELECT
         Code = U.WalletCode,
         Name = L.Name
      FROM Sl_SaleModel_Wallet U
      INNER JOIN Bank L ON U.WalletCode = L.Code
      WHERE U.SaleModelCode = {saleModelCode}
      """;

      return await _connectionContext.QueryAsync<CodeNameModel>(sql);
   }

   /// <summary>
   /// WHERE 1=1 lets the optional code filter be appended as an AND: getSql(4) ends with AND
   /// Sl.Code = 4, and no argument lists every model. The INNER JOIN on FactorTypes drops models
   /// whose DocumentTypeCode has no match, while the reserve type's name is null when unmatched.
   /// </summary>
   private string getSql(short? code = null)
      => "SELECT \r\n   Sl.Code,\r\n   Sl.Name,\r\n   CashDeskCode,\r\n   ShoppingCenterCode,\r\n   DocumentTypeCode,\r\n   DocumentTypeName = Ft.Name,\r\n   ReserveDocumentTypeCode,\r\n   ReserveDocumentTypeName = Ft2.Name,\r\n   HasServiceCharge,\r\n   ServiceChargeIsPercent,\r\n   ServiceChargeAmount,\r\n   HasTrackingCode = HasPager,\r\n   MaxCashAmount,\r\n   CanPayByCash,\r\n   CanPayByPos,\r\n   CanPayByGateway,\r\n   CanPayByWallet,\r\n   CanPayByDebit,\r\n   HasPriceList0,\r\n   HasPriceList1,\r\n   HasPriceList2,\r\n   HasPriceList3,\r\n   HasPriceList4,\r\n   HasPriceList5,\r\n   HasPriceList6\r\nFROM Sl_SaleModel Sl\r\nINNER JOIN FactorTypes FT ON Ft.Code = Sl.DocumentTypeCode\r\nLEFT JOIN FactorTypes FT2 ON Ft2.Code = Sl.ReserveDocumentTypeCode\r\nWHERE 1=1\r\n" + (
         code.HasValue ? $"AND Sl.Code = {code}" : "");
}
