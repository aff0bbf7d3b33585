/*
 * Stores point-of-sale records and their three child link tables (users, POS cash devices and
 * wallets) through Dapper calls on the connection context inherited from the base repository.
 * Writes handle the header row first and the children after it. Insert adds the header and then
 * appends each child row. Update rewrites the header, then deletes and re-inserts every child row.
 * Delete removes the children before the header. Reads join the header with location, cash desk
 * and warehouse names, and GetAsync then fills the child code lists with three more queries.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant
{
    internal sealed class PointOfSaleRepository : GenericRepository, IPointOfSaleRepository
    {
        /// <summary>
        /// Read only in InsertLogAsync, to find the logged-in user's code for log entries.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;
        /// <summary>
        /// Read only in InsertLogAsync, to turn a fixed key into the table display name written to
        /// the log.
        /// </summary>
        private readonly ITranslate _translate;

        public PointOfSaleRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task InsertAsync(PointOfSale entity)
        {
            const string POINT_OF_SALE_TABLE = "Sl_PointOfSale";
            //insert
            string sql = $@"{(entity.Code <= 0 ? $" SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM {POINT_OF_SALE_TABLE} ) " : "")}
INSERT INTO Sl_PointOfSale(
   Code,
   Name,
   LocationCode,
   CashDeskCode,
   WareHouseCode,
   IsCash,
   IsPosCash,
   IsCheque,
   IsWallet,
   IsPaymentGateway,
   IsDebit,
   MaxCash,
   MaxCheque,
   Summary,
   PrintInvoiceReportName)
VALUES(
   @Code,
   @Name,
   @LocationCode,
   @CashDeskCode,
   @StoreCode,
   @IsCash,
   @IsPos,
   @IsCheque,
   @IsWallet,
   @IsPaymentGateway,
   @IsDebit,
   @MaxCash,
   @MaxCheque,
   @Summary,
   '1')";

            // Code is registered as an output parameter, so Dapper writes the final value back
            // into entity.Code after the command runs. The child inserts below rely on that value
            // when the code was generated by the SQL.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

            // A null child collection is skipped. Otherwise each item becomes its own INSERT
            // statement, keyed by the header code.
            if (entity.Users != null)
            {
                foreach (PointOfSale_User user in entity.Users)
                {
                    await InsertUserAsync(entity.Code, user.UserCode);
                }
            }

            if (entity.POS != null)
            {
                foreach (PointOfSale_Pos pos in entity.POS)
                {
                    await InsertPosAsync(entity.Code, pos.PosCode);
                }
            }

            if (entity.Wallets != null)
            {
                foreach (PointOfSale_Wallet wallet in entity.Wallets)
                {
                    await InsertWalletAsync(entity.Code, wallet.WalletCode);
                }
            }
        }

        public async Task UpdateAsync(PointOfSale entity)
        {
            // Code is only used in the WHERE clause, never changed. If no row matches, the header
            // stays unchanged, but the child tables below are still cleared and refilled for that
            // code.
            const string SQL = @"UPDATE Sl_PointOfSale
SET
   Name = @Name,
   LocationCode = @LocationCode,
   CashDeskCode = @CashDeskCode,
   WareHouseCode = @StoreCode,
   IsCash = @IsCash,
   IsPosCash = @IsPos,
   IsCheque = @IsCheque,
   IsDebit = @IsDebit,
   IsPaymentGateway = @IsPaymentGateway,
   IsWallet = @IsWallet,
   MaxCash = @MaxCash,
   MaxCheque = @MaxCheque,
   Summary = @Summary
WHERE Code = @Code   ";

            await _connectionContext.ExecuteAsync(SQL, new DynamicParameters(entity));

            // Child rows are replaced as a whole: every existing link row for this code is removed
            // before the current lists are written. A null list therefore leaves that child table
            // with no rows for this point of sale.
            await DeleteUserAsync(entity.Code);
            await DeletePosAsync(entity.Code);
            await DeleteWalletAsync(entity.Code);

            if (entity.Users != null)
            {
                foreach (PointOfSale_User user in entity.Users)
                {
                    await InsertUserAsync(entity.Code, user.UserCode);
                }
            }

            if (entity.POS != null)
            {
                foreach (PointOfSale_Pos pos in entity.POS)
                {
                    await InsertPosAsync(entity.Code, pos.PosCode);
                }
            }

            if (entity.Wallets != null)
            {
                foreach (PointOfSale_Wallet wallet in entity.Wallets)
                {
                    await InsertWalletAsync(entity.Code, wallet.WalletCode);
                }
            }
        }

        public async Task DeleteAsync(short code)
        {
            // The three child tables are cleared before the header row is deleted, so the header
            // is always the last row removed.
            await DeleteUserAsync(code);
            await DeletePosAsync(code);
            await DeleteWalletAsync(code);

            string sql = @"DELETE Sl_PointOfSale WHERE Code = @Code";
            await _connectionContext.ExecuteAsync(sql, new { Code = code });
        }

        /// <summary>
        /// Returns null when no header row matches. The LEFT JOINs keep the row even when the
        /// location, cash desk or warehouse is missing; the matching name columns then come back
        /// null.
        /// </summary>
        public async Task<PointOfSaleDto?> GetAsync(short code)
        {
            string sql = @"SELECT
   Ps.Code,
   Ps.Name,
   Ps.LocationCode,
   LocationName = Lo.Name,
   Ps.CashDeskCode,
   CashDeskName = Kh.NameMasul,
   StoreCode = Ps.WareHouseCode,
   StoreName = An.Name,
   Ps.IsCash,
   Ps.MaxCash,
   Ps.IsCheque,
   Ps.MaxCheque,
   Ps.IsWallet,
   Ps.IsDebit,
   Ps.IsPaymentGateway,
   Ps.Summary
FROM Sl_PointOfSale Ps
LEFT JOIN Res_Location Lo ON Ps.LocationCode = Lo.Code
LEFT JOIN Khz_Sandogh Kh ON Ps.CashDeskCode = Kh.Code
LEFT JOIN Anbar An ON Ps.WareHouseCode = An.Code
WHERE Ps.Code = @Code";
            var result = await _connectionContext.QueryFirstOrDefaultAsync<PointOfSaleDto>(sql, new { Code = code });

            // The three child code lists are loaded only for an existing header, using one extra
            // query each.
            if (result != null)
            {
                result.Users = await GetUserAsync(code);
                result.Pos = await GetPosAsync(code);
                result.Wallets = await GetWalletAsync(code);
            }

            return result;
        }

        public async Task<ResultSet<PointOfSaleHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = 0)
        {
            // Same projection as GetAsync but with no WHERE clause. Filtering, sorting and paging
            // are added by the inherited generic GetAllAsync.
            string sql = @"SELECT
   Ps.Code,
   Ps.Name,
   Ps.LocationCode,
   LocationName = Lo.Name,
   Ps.CashDeskCode,
   CashDeskName = Kh.NameMasul,
   StoreCode = Ps.WareHouseCode,
   StoreName = An.Name,
   Ps.IsCash,
   Ps.MaxCash,
   Ps.IsCheque,
   Ps.MaxCheque,
   Ps.IsWallet,
   Ps.IsDebit,
   Ps.IsPaymentGateway,
   Ps.Summary
FROM Sl_PointOfSale Ps
LEFT JOIN Res_Location Lo ON Ps.LocationCode = Lo.Code
LEFT JOIN Khz_Sandogh Kh ON Ps.CashDeskCode = Kh.Code
LEFT JOIN Anbar An ON Ps.WareHouseCode = An.Code";

            return await GetAllAsync<PointOfSaleHeaderDto>(sql, filter, pageNo, sort);
        }

        public async Task<ResultSet<ShortCodeNameDto>> GetItemsAsync(string? search = null, string? selectedCode = null)
        {
            // The base helpers build the sort and filter for a code/name lookup. Both the search
            // text and the selected code refer to the Code and Name columns.
            string sort = GetSortCombo(selectedCode, "Name", "Code");
            string filter = GetFilterCombo(search: search, fieldCode: "Code", fieldName: "Name");

            var sql = @"SELECT 
   Code,
   Name
FROM Sl_PointOfSale";

            // The page number is always 1, so the result is the first page of matching items.
            return await GetAllAsync<ShortCodeNameDto>(sqlCommand: sql, filter: filter, pageNo: 1, sort: sort);
        }

        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // When there is no login info, the user code falls back to 0. The key column is always
            // recorded as "Code".
            await InsertGeneralLogAsync(description: description,
                operationName: operationName,
                userCode: _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
                keyValue: keyValue,
                keyName: "Code",
                tblName: _translate.GetValue("مرکز فروش pos"));
        }

        /// <summary>
        /// Adds one user link row. The same helper is used by both insert and update.
        /// </summary>
        private async Task InsertUserAsync(short code, int userCode)
        {
            var sql = @"INSERT INTO Sl_PointOfSale_User(
   PointOfSaleCode,
   UserCode)
VALUES (
   @Code,
   @UserCode)";
            await _connectionContext.ExecuteAsync(sql, new { Code = code, UserCode = userCode });
        }

        private async Task DeleteUserAsync(short code)
        {
            // Removes every user link for the point of sale. It runs before re-inserting on update
            // and before the header delete.
            var sql = "DELETE Sl_PointOfSale_User WHERE PointOfSaleCode = @Code";
            await _connectionContext.ExecuteAsync(sql, new { Code = code });
        }

        /// <summary>
        /// Returns the linked user codes with no ORDER BY, so their order is not fixed.
        /// </summary>
        private async Task<IEnumerable<int>> GetUserAsync(short code)
        {
            var sql = "SELECT UserCode FROM Sl_PointOfSale_User WHERE PointOfSaleCode = @Code";
            return await _connectionContext.QueryAsync<int>(sql, new { Code = code });
        }

        /// <summary>
        /// Adds one POS cash device link. The posCode value is stored in the PosCashCode column.
        /// </summary>
        private async Task InsertPosAsync(short code, long posCode)
        {
            var sql = @"INSERT INTO Sl_PointOfSale_Pos(
   PointOfSaleCode,
   PosCashCode)
VALUES (
   @Code,
   @PosCode)";
            await _connectionContext.ExecuteAsync(sql, new { Code = code, PosCode = posCode });
        }

        private async Task DeletePosAsync(short code)
        {
            // Removes every POS device link for the given point-of-sale code.
            var sql = "DELETE Sl_PointOfSale_Pos WHERE PointOfSaleCode = @Code";
            await _connectionContext.ExecuteAsync(sql, new { Code = code });
        }

        /// <summary>
        /// Reads the POS cash codes for GetAsync, in no particular order.
        /// </summary>
        private async Task<IEnumerable<long>> GetPosAsync(short code)
        {
            var sql = "SELECT PosCashCode FROM Sl_PointOfSale_Pos WHERE PointOfSaleCode = @Code";
            return await _connectionContext.QueryAsync<long>(sql, new { Code = code });
        }

        /// <summary>
        /// Adds one wallet link row for the point of sale.
        /// </summary>
        private async Task InsertWalletAsync(short code, long walletCode)
        {
            var sql = @"INSERT INTO Sl_PointOfSale_Wallet(
   PointOfSaleCode,
   WalletCode)
VALUES (
   @Code,
   @WalletCode)";
            await _connectionContext.ExecuteAsync(sql, new { Code = code, WalletCode = walletCode });
        }

        private async Task DeleteWalletAsync(short code)
        {
            // Removes every wallet link for the given point-of-sale code.
            var sql = "DELETE Sl_PointOfSale_Wallet WHERE PointOfSaleCode = @Code";
            await _connectionContext.ExecuteAsync(sql, new { Code = code });
        }

        private async Task<IEnumerable<long>> GetWalletAsync(short code)
        {
            // Reads the wallet codes that GetAsync places in result.Wallets.
            var sql = "SELECT WalletCode FROM Sl_PointOfSale_Wallet WHERE PointOfSaleCode = @Code";
            return await _connectionContext.QueryAsync<long>(sql, new { Code = code });
        }
    }
}
