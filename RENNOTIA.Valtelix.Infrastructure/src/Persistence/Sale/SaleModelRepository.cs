/*
 * Persists sale models in Sl_SaleModel together with three link tables for users, POS devices and
 * wallets. The links are written as owned by the model. InsertAsync saves the row and then the
 * links, UpdateAsync updates the row and then deletes and reinserts every link, and DeleteAsync
 * removes the links before the row. Reads of one model or all models share GetSql, and GetAsync
 * adds the named link lists. The user-based queries show a model when IsAllUser is set or when a
 * matching Sl_SaleModel_User row exists.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale
{
   internal sealed class SaleModelRepository : GenericRepository, ISaleModelRepository
   {
      public SaleModelRepository(IConnectionContext connectionContext) : base(connectionContext)
      {
      }

      public async Task InsertAsync(SaleModel entity)
      {
         // The new code is computed in SQL as one above the current maximum, but never below 100.
         // An empty table or a maximum of 57 gives 100; a maximum of 150 gives 151. The output
         // callback copies it into entity.Code. The HasPager column stores HasTrackingCode.
         string sql = @"SET @Code = (
    SELECT
        CASE
            WHEN ISNULL(MAX(Code), 0) < 100 THEN 100
            ELSE MAX(Code) + 1
        END
    FROM Sl_SaleModel
);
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
    HasPager,
    IsAllUser,
    IsAllPos)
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
    @HasTrackingCode,
    @IsAllUser,
    @IsAllPos)";

         await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

         // This must follow the insert, since the link rows take the code that was just written
         // back into entity.Code.
         await SaveChildrenAsync(entity);
      }

      public async Task UpdateAsync(SaleModel entity)
      {
         string sql = @"UPDATE Sl_SaleModel SET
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
   HasPager = @HasTrackingCode,
   IsAllUser = @IsAllUser,
   IsAllPos = @IsAllPos
WHERE Code = @Code";

         // Code itself is not changed. The three deletes and SaveChildrenAsync then replace every
         // link row, so links missing from entity are dropped, and a null collection leaves that
         // kind with none.
         await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
         await DeleteUserAsync(entity.Code);
         await DeletePosAsync(entity.Code);
         await DeleteWalletAsync(entity.Code);
         await SaveChildrenAsync(entity);
      }

      public async Task DeleteAsync(short code)
      {
         // Link rows are removed first so none is left pointing at the deleted code.
         await DeleteUserAsync(code);
         await DeletePosAsync(code);
         await DeleteWalletAsync(code);
         string sql = @"DELETE Sl_SaleModel WHERE Code = @Code";
         await _connectionContext.ExecuteAsync(sql, new { Code = code });
      }

      public async Task<bool> IsUsedAsync(short code)
      {
         // A model counts as used if any Factor or Gn_AutoPrint row names it; IsUsedInFactorAsync
         // checks Factor only.
         string sql = @"SELECT CASE
   WHEN EXISTS(SELECT 1 FROM Factor WITH(NOLOCK) WHERE SaleModelCode = @Code) THEN 1
   WHEN EXISTS(SELECT 1 FROM Gn_AutoPrint WITH(NOLOCK) WHERE SaleModelCode = @Code) THEN 1
   ELSE 0
END";
         return await _connectionContext.ExecuteScalarAsync<bool>(sql, new { Code = code });
      }
      public async Task<bool> IsUsedInFactorAsync(short code)
      {
         string sql = @"SELECT CASE WHEN EXISTS(
   SELECT 1 FROM Factor WITH(NOLOCK) WHERE SaleModelCode = @Code
) THEN 1 ELSE 0 END";
         return await _connectionContext.ExecuteScalarAsync<bool>(sql, new { Code = code });
      }

      public async Task<SaleModelDto> GetAsync(short code)
      {
         string sql = GetSql(code);
         // No matching row gives null, and the three link queries are then skipped; otherwise
         // Users, Poses and Wallets are each filled by their own query. GetSql's INNER JOIN on
         // FactorTypes means a model whose DocumentTypeCode has no FactorTypes row is not found.
         var result = await _connectionContext.QueryFirstOrDefaultAsync<SaleModelDto>(sql);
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
         // Returns the same row as GetAsync, without the link lists.
         string sql = GetSql(code);
         return await _connectionContext.QueryFirstOrDefaultAsync<SaleModelDto>(sql);
      }

      public async Task<ResultSet<SaleModelHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1, ValtelixModule? module = default)
      {
         // GetSql selects IsAllUser and IsAllPos and would fail on a table without them, so the
         // columns are added here when missing. This runs on every call, and the existence check
         // makes repeat runs do nothing.
         string alter = @"if (Select count(*) from sysColumns where id=object_id('sl_salemodel') and name=N'isAllUser')=0
  begin
	ALTER TABLE sl_salemodel	add isAllUser bit;
  end
if (Select count(*) from sysColumns where id=object_id('sl_salemodel') and name=N'isAllPos')=0
  begin
	ALTER TABLE sl_salemodel	add isAllPos bit;
  end";
         await _connectionContext.ExecuteAsync(alter);


         // Only the module filter applies here; OfflineSale limits the list to codes 1, 2 and 3.
         string sql = GetSql(module:module);
         return await GetAllAsync<SaleModelHeaderDto>(sql, filter, pageNo, sort);
      }

      public async Task<IEnumerable<short>> GetValidByUserAsync(int userCode)
      {
         // Putting UserCode in the ON clause limits the join to this user's link. A null IsAllUser
         // counts as 0, so a model is returned when IsAllUser is 1 or the user is linked.
         string sql = @"SELECT 
   Sl.Code
FROM Sl_SaleModel Sl  
LEFT JOIN Sl_SaleModel_User Su ON Sl.Code = Su.SaleModelCode AND UserCode = @UserCode
WHERE 
	ISNULL(Sl.IsAllUser,0) = 1 OR Su.SaleModelCode IS NOT NULL";

         return await _connectionContext.QueryAsync<short>(sql, new { UserCode = userCode });
      }
      public async Task<IEnumerable<SaleModelHeaderDto>> GetValidSaleModelByUserAsync(int userCode)
      {
         // This applies the same visibility rule as GetValidByUserAsync but returns full headers
         // and leaves out codes 1, 2 and 3. FactorTypes is left-joined here, unlike in GetSql, so
         // a model with an unmatched document type still appears with a null name.
         string sql = @"SELECT 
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
FROM Sl_SaleModel Sl   
LEFT JOIN Sl_SaleModel_User Su ON Sl.Code = Su.SaleModelCode AND Su.UserCode = @UserCode
LEFT JOIN FactorTypes FT ON Ft.Code = Sl.DocumentTypeCode
LEFT JOIN FactorTypes FT2 ON FT2.Code = Sl.ReserveDocumentTypeCode
WHERE 
(ISNULL(Sl.IsAllUser,0) = 1 OR Su.SaleModelCode IS NOT NULL)
AND Sl.Code NOT IN (1, 2, 3)";

         return await _connectionContext.QueryAsync<SaleModelHeaderDto>(sql, new { UserCode = userCode });
      }

      private async Task SaveChildrenAsync(SaleModel entity)
      {
         // Each null collection is skipped, and each item becomes one INSERT carrying entity.Code,
         // which must already hold the model's code.
         if (entity.Users != null)
         {
            foreach (var user in entity.Users)
            {
               await InsertUserAsync(user, entity.Code);
            }
         }
         if (entity.Poses != null)
         {
            foreach (var pos in entity.Poses)
            {
               await InsertPosAsync(pos, entity.Code);
            }
         }
         if (entity.Wallets != null)
         {
            foreach (var wallet in entity.Wallets)
            {
               await InsertWalletAsync(wallet, entity.Code);
            }
         }
      }

      private async Task InsertUserAsync(SaleModel_User entity, short saleModelCode)
      {
         string sql = @"INSERT INTO Sl_SaleModel_User(
   SaleModelCode,
   UserCode)
VALUES(
   @SaleModelCode,
   @UserCode)";
         await _connectionContext.ExecuteAsync(sql, new { SaleModelCode = saleModelCode, UserCode = entity.UserCode });
      }

      private async Task InsertPosAsync(SaleModel_Pos entity, short saleModelCode)
      {
         string sql = @"INSERT INTO Sl_SaleModel_Pos(
   SaleModelCode,
   PosCode)
VALUES(
   @SaleModelCode,
   @PosCode)";
         await _connectionContext.ExecuteAsync(sql, new { SaleModelCode = saleModelCode, PosCode = entity.PosCode });
      }

      private async Task InsertWalletAsync(SaleModel_Wallet entity, short saleModelCode)
      {
         string sql = @"INSERT INTO Sl_SaleModel_Wallet(
   SaleModelCode,
   WalletCode)
VALUES(
   @SaleModelCode,
   @WalletCode)";
         await _connectionContext.ExecuteAsync(sql, new { SaleModelCode = saleModelCode, WalletCode = entity.WalletCode });
      }

      private async Task DeleteUserAsync(short saleModelCode)
      {
         string sql = @"DELETE Sl_SaleModel_User WHERE SaleModelCode = @SaleModelCode";
         await _connectionContext.ExecuteAsync(sql, new { SaleModelCode = saleModelCode });
      }

      private async Task DeletePosAsync(short saleModelCode)
      {
         string sql = @"DELETE Sl_SaleModel_Pos WHERE SaleModelCode = @SaleModelCode";
         await _connectionContext.ExecuteAsync(sql, new { SaleModelCode = saleModelCode });
      }

      private async Task DeleteWalletAsync(short saleModelCode)
      {
         string sql = @"DELETE Sl_SaleModel_Wallet WHERE SaleModelCode = @SaleModelCode";
         await _connectionContext.ExecuteAsync(sql, new { SaleModelCode = saleModelCode });
      }


      private async Task<IEnumerable<CodeNameModel>?> GetUsersAsync(short saleModelCode)
      {
         // The INNER JOIN returns only links whose user exists in LUsers.
         string sql = @"SELECT
   Code = U.UserCode,
   Name = L.UserName
FROM Sl_SaleModel_User U
INNER JOIN LUsers L ON U.UserCode = L.UserCode
WHERE U.SaleModelCode = @SaleModelCode";
         return await _connectionContext.QueryAsync<CodeNameModel>(sql, new { SaleModelCode = saleModelCode });
      }
      private async Task<IEnumerable<CodeNameModel>?> GetPosesAsync(short saleModelCode)
      {
         // POS devices take their names from the Bank table, and links with no matching Bank row
         // are left out.
         string sql = @"SELECT
   Code = U.PosCode,
   Name = L.Name
FROM Sl_SaleModel_Pos U
INNER JOIN Bank L ON U.PosCode = L.Code
WHERE U.SaleModelCode = @SaleModelCode";
         return await _connectionContext.QueryAsync<CodeNameModel>(sql, new { SaleModelCode = saleModelCode });
      }
      private async Task<IEnumerable<CodeNameModel>?> GetWalletsAsync(short saleModelCode)
      {
         // Wallets are also named from Bank, so a wallet link is listed only when its code matches
         // a Bank row.
         string sql = @"SELECT
   Code = U.WalletCode,
   Name = L.Name
FROM Sl_SaleModel_Wallet U
INNER JOIN Bank L ON U.WalletCode = L.Code
WHERE U.SaleModelCode = @SaleModelCode";
         return await _connectionContext.QueryAsync<CodeNameModel>(sql, new { SaleModelCode = saleModelCode });
      }

      private string GetSql(short? code = default, ValtelixModule? module = default)
      {
         // Passing code 5 appends AND Sl.Code = 5 as a literal, and module OfflineSale appends AND
         // Sl.Code in (1,2,3); both can apply at once, separated by a CRLF. The INNER JOIN drops
         // models whose DocumentTypeCode has no FactorTypes row.
         return @"SELECT 
   Sl.Code,
   Sl.Name,
   CashDeskCode,
   ShoppingCenterCode,
   DocumentTypeCode,
   DocumentTypeName = Ft.Name,
   ReserveDocumentTypeCode,
   ReserveDocumentTypeName = Ft2.Name,
   HasServiceCharge,
   ServiceChargeIsPercent,
   ServiceChargeAmount,
   HasTrackingCode = HasPager,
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
   IsAllUser,
   IsAllPos
FROM Sl_SaleModel Sl
INNER JOIN FactorTypes FT ON Ft.Code = Sl.DocumentTypeCode
LEFT JOIN FactorTypes FT2 ON Ft2.Code = Sl.ReserveDocumentTypeCode
WHERE 1=1
" + (code.HasValue ? $"AND Sl.Code = {code}" : "")
+ "\r\n" + (module == ValtelixModule.OfflineSale ? $"AND Sl.Code in (1,2,3)" : "");
      }
   }
}
