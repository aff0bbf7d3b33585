/*
 * Stores warehouse records in the Anbar table through Dapper, and links each store to users in
 * An_linkUserAnbar. Insert and update write the store row first and then write one link row per
 * user. Delete removes a store's links before the store row. Listing uses GetSql, which builds a
 * SELECT limited by the logged-in user's token: by branch when one is set, and for non-admins to
 * stores linked to them or open to all users. Log entries carry the current user code and a
 * translated store label.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.StoreAggregate;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;
internal sealed partial class StoreRepository : GenericRepository, IStoreRepository
{

   #region Constructors

   /// <summary>
   /// Keeps the token helper for login-scoped queries and log entries, and the translator for
   /// localized labels.
   /// </summary>
   public StoreRepository(IConnectionContext connectionContext
                        , ITokenHelper tokenHelper
                        , ITranslate translate) : base(connectionContext)
   {
      _tokenHelper = tokenHelper;
      _translate = translate;
   }

   #endregion

   #region Methods

   public async Task InsertAsync(Store entity)
   {
      // When entity.Code is zero or negative, the SQL sets @Code to MAX(code)+1, so existing codes
      // 4 and 7 give 8, and an empty table gives 1 through ISNULL. A positive code is inserted as
      // given.
      var sql = @$"{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Anbar ) " : "")}
INSERT INTO Anbar(
   Code,
   Name,
   Tozih,
   AnbarType,
   codetafsil,
   IsAllKalacredit,
   IsAllUsercredit,
   CodeShobeh,
   IsActive)
VALUES(
   @Code,
   @Name,
   @Summary,
   @StoreType,
   @DetailAccountCode,
   @IsAllProductCredit,
   @IsAllUserCredit,
   @BranchCode,
   @IsActive)";

      // Code is registered as an output parameter, so the value the SQL assigned is written back
      // into entity.Code; the link inserts below need that value.
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
                                                                  .Output(entity, x => x.Code));

      // With a null Users collection the new store gets no user links.
      if (entity.Users != null)
      {
         foreach (var itm in entity.Users)
         {
            await InsertUserAsync(itm.UserCode, entity.Code);
         }
      }
   }

   public async Task UpdateAsync(Store entity)
   {
      var sql = @$"UPDATE Anbar 
SET 
   Name = @Name,
   Tozih = @Summary,
   AnbarType = @StoreType,
   codetafsil = @DetailAccountCode,
   IsAllKalacredit = @IsAllProductCredit,
   IsAllUsercredit = @IsAllUserCredit,
   CodeShobeh = @BranchCode,
   IsActive = @IsActive
WHERE Code = @Code";

      // Code is only used to find the row; it is never changed here.
      await _connectionContext.ExecuteAsync(sql.ToString(), entity);

      // Links are replaced as a whole: every existing link for the store is deleted before the
      // current Users are reinserted, so a null Users clears them all.
      await DeleteUserAsync(entity.Code);

      if (entity.Users != null)
      {
         foreach (var itm in entity.Users)
         {
            await InsertUserAsync(itm.UserCode, entity.Code);
         }
      }
   }

   public async Task DeleteAsync(long code)
   {
      // Link rows are removed first, so none stay pointing at the deleted store code.
      await DeleteUserAsync(code);

      var sql = $"DELETE Anbar WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }
   public async Task<ResultSet<StoresDto>> GetAllAsync(bool? isAllProductCredit,
                                                       Application.Enums.StoreType? storeType,
                                                       string? filter = null,
                                                       string? sort = null, int pageNo = 0)
   {
      // No code is passed, so the query covers every store visible to the current user, optionally
      // narrowed by the product-credit flag and the store type.
      var sql = GetSql(null, isAllProductCredit, storeType);

      return await base.GetAllAsync<StoresDto>(sql, filter, pageNo, sort);
   }

   public async Task<bool> IsEntityExistsAsync(long code)
   {
      // True when at least one Anbar row has this code.
      var sql = $"SELECT COUNT(*) FROM Anbar WHERE Code = {code}";
      var output = await _connectionContext.ExecuteScalarAsync<long>(sql);
      return output > 0;
   }

   public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode)
   {
      // Counts stores whose detail account is this code, to tell whether any store references it.
      var sql = $@"SELECT COUNT(*) 
FROM Anbar 
WHERE CodeTafsil = {detailAccountCode}";

      var output = await _connectionContext.ExecuteScalarAsync<long>(sql);
      return (output > 0);
   }

   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      var loginInfo = _tokenHelper.LoginInfo;

      // A missing login info records user code 0; the log's key column is named "Code".
      await InsertGeneralLogAsync(description, operationName, loginInfo?.UserCode.ToInt() ?? 0,
         keyValue, "Code", _translate.GetValue("انبار"), "");
   }

   #region Private

   /// <summary>
   /// Inserts a single link row; callers loop once per user.
   /// </summary>
   private async Task InsertUserAsync(int userCode, long storeCode)
   {
      var sql = $@"INSERT INTO An_linkUserAnbar (
   UserCode,
   CodeAnbar) 
VALUES(
   {userCode},
   {storeCode}) ";

      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task DeleteUserAsync(long storeCode)
   {
      var sql = $"DELETE FROM An_linkUserAnbar WHERE CodeAnbar = {storeCode} ";

      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task<IEnumerable<CodeNameModel>> GetUsersAsync(long storeCode)
   {
      // The inner join leaves out links whose user code has no LUsers row.
      var sql = $@"SELECT 
   Code = T1.UserCode,
   Name = T2.UserName
FROM An_linkUserAnbar T1
INNER JOIN LUsers T2 ON T2.UserCode = T1.UserCode
WHERE CodeAnbar = {storeCode}";

      return await _connectionContext.QueryAsync<CodeNameModel>(sql);
   }

   private string GetSql(long? code = null, bool? isAllProductCredit = null, Application.Enums.StoreType? storeType = null)
   {
      var loginInfo = _tokenHelper.LoginInfo;

      // A null AnbarType is read as 1. Types 3 and 2 get their own translated labels and every
      // other value gets the default label. Single quotes in the translations are doubled so the
      // text stays inside the N'...' literal.
      var sql = @$"SELECT 
   An.Code,
   An.Name,
   An.IsActive,
   Summary = Tozih,
   StoreType = ISNULL(AnbarType,1),
   StoreTypeName = 
       CASE 
           WHEN ISNULL(AnbarType,1) = 3 THEN N'{_translate.GetValue("انبار تولیدی")?.Replace("'", "''")}'
           WHEN ISNULL(AnbarType,1) = 2 THEN N'{_translate.GetValue("انبار فروشگاهی")?.Replace("'", "''")}'
           ELSE N'{_translate.GetValue("انبار عادی")?.Replace("'", "''")}'
       END,
   DetailAccountCode = An.codetafsil,
   DetailAccountName = Tf.Name,
   IsAllProductCredit = ISNULL(IsAllKalacredit,0),
   IsAllUserCredit = ISNULL(IsAllUsercredit,0),
   BranchCode = An.CodeShobeh,
   BranchName = Sh.Name
FROM Anbar An 
LEFT JOIN Tbltafzili Tf ON An.codetafsil = Tf.Code
LEFT JOIN GN_Shobeh Sh ON An.CodeShobeh = Sh.Code
{(loginInfo.IsAdminUser.Not() ? $"LEFT JOIN An_linkUserAnbar Li ON Li.CodeAnbar = An.code AND Li.UserCode = {loginInfo.UserCode}" : "")}               
WHERE 1=1
   {(loginInfo.BranchCode > 0 ? $" AND An.CodeShobeh = {loginInfo.BranchCode}" : "")}
   {(loginInfo.IsAdminUser.Not() ? " AND (Li.CodeAnbar IS NOT NULL OR ISNULL(An.IsAllUsercredit,0) = 1) " : "")}
   {(isAllProductCredit != null ? $"AND ISNULL(IsAllKalacredit,0) = {isAllProductCredit.ToInt(-1)}" : "")}
   {(storeType != null ? $"AND ISNULL(AnbarType,1) = {storeType.ToInt(-1)}" : "")}
   {(code != null ? $"AND An.Code = {code}" : "")}";

      return sql;
   }

   #endregion

   #endregion
}
