/*
 * Reads warehouse store records for the current login: one store with its users, a filtered and
 * paged pick list, whether a user can reach any store, and single store codes. GetItemsAsync
 * builds its WHERE clause from the caller's login info and the optional arguments, then hands
 * paging, filtering and sorting to GetAllAsync.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.StoreAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse
{
	internal sealed partial class StoreRepository : GenericRepository, IStoreRepository
	{
		private readonly ITokenHelper _tokenHelper;
		private readonly ITranslate _translate;

		/// <summary>
		/// Users are loaded only when the store row exists; otherwise null is returned.
		/// </summary>
		public async Task<StoreDto> GetAsync(long code)
		{
			var sql = GetSql(code);
			var result = await _connectionContext.QueryFirstOrDefaultAsync<StoreDto>(sql);
			if (result != null)
				result.Users = await GetUsersAsync(code);
			return result;
		}

		public async Task<ResultSet<StoreItemDto>> GetItemsAsync(bool? isAllProductCredit, long? productCode = default, string search = null, string selectedCode = null, int? pageNo = default)
		{
			var sort = GetSortCombo(selectedCode);
			var filter = GetFilterCombo(search);
			var loginInfo = _tokenHelper.LoginInfo;

			// Example: a non-admin with UserCode 5, BranchCode 3 and productCode 10 gets only
			// active stores of branch 3 that are linked to user 5 or open to all users, and linked
			// to product 10 or open to all products.
			var sql = $@"SELECT 
   Code,
   Name,
   IsAllProductCredit = ISNULL(IsAllKalacredit,0)
FROM Anbar An
{(productCode.HasValue ? $"LEFT JOIN An_linkKalaAnbar Kl ON Kl.CodeAnbar = An.Code AND Kl.CodeKala = {productCode}" : "")}
{(loginInfo.IsAdminUser.Not() ? $"LEFT JOIN An_linkUserAnbar Li ON Li.CodeAnbar = An.code AND Li.UserCode = {loginInfo.UserCode}" : "")}               
WHERE IsActive=1
   {(loginInfo.BranchCode > 0 && loginInfo.BranchCode is not null ? $" AND An.CodeShobeh = {loginInfo.BranchCode}" : "")}
   {(loginInfo.IsAdminUser.Not() ? " AND (Li.CodeAnbar IS NOT NULL OR ISNULL(An.IsAllUsercredit,0) = 1) " : "")}
   {(isAllProductCredit.HasValue ? $"AND ISNULL(IsAllKalacredit,0) = {isAllProductCredit.ToInt()}" : "")}
   {(productCode.HasValue ? $"AND (Kl.CodeAnbar IS NOT NULL OR ISNULL(IsAllKalacredit,0) = 1)" : "")}";

			// A null pageNo means page 1.
			return await GetAllAsync<StoreItemDto>(sql, filter, pageNo ?? 1, sort);
		}

		public async Task<bool> IsEntityExistsForUserAsync(int userCode, string databaseName = "")
		{
			// An empty name leaves the current database. Otherwise "[name].." is used, with any ]
			// doubled so the name stays inside the brackets.
			var databasePrefix = databaseName.IsNotEmpty() ? $"[{databaseName.Replace("]", "]]")}].." : "";
			// The count is above zero if any store is open to all users, or if the user has any
			// store link at all.
			var sql = $@"SELECT COUNT(*) 
FROM {databasePrefix}Anbar 
WHERE IsAllUsercredit = 1 
   OR (
       SELECT COUNT(*) 
       FROM {databasePrefix}An_linkUserAnbar 
       WHERE UserCode = { userCode}
   ) > 0 ";
			return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
		}

		public async Task<long> GetShopStoreCodeAsync()
		{
			var sql = $@"SELECT Code
FROM Anbar 
WHERE AnbarType = 2 ";

			// Reads the first row's Code; with no ORDER BY, the row picked among several matches
			// is not fixed.
			return await _connectionContext.ExecuteScalarAsync<long>(sql);
		}

		public async Task<long> GetTopAsync()
		{
			var sql = @"SELECT TOP 1 
   Code
FROM Anbar
ORDER BY Code";
			// Returns the lowest store code, or 0 when the table is empty.
			return await _connectionContext.QueryFirstOrDefaultAsync<long>(sql);
		}

	}
}
