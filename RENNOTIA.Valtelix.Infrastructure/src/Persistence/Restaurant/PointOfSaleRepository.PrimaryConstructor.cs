/*
 * Persists restaurant points of sale in Sl_PointOfSale, together with three link tables that tie
 * each point of sale to user codes, POS cash codes and wallet codes. Insert writes the header
 * first and then one link row per list item under the header's code. Update rewrites the header
 * and replaces every link row, and delete removes the link rows before the header. GetAsync loads
 * the header and then fills the three lists with separate queries. List and combo queries use the
 * base GetAllAsync on the connection context inherited from GenericRepository.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.DTOs.ShortCodeNameDto;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.UseCases.Restaurant.PointOfSale.Commands.AddCommand;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant
{
    internal sealed class PointOfSaleRepository(
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate
    ) : GenericRepository(connectionContext), IPointOfSaleRepository
    {
        public async Task InsertAsync(PointOfSale entity)
        {
            // A Code of zero or below is replaced inside the batch by the highest stored Code plus
            // one: an empty table yields 1, and a top code of 12 yields 13. WareHouseCode takes
            // StoreCode and IsPosCash takes IsPos. PrintInvoiceReportName is always the literal
            // '1'.
            var sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Sl_PointOfSale ) " : "") + @"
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

            // Output copies the code chosen in the batch back into entity.Code. The link inserts
            // below use that code, so they must run after this call.
            await _connectionContext.ExecuteAsync(
                sql: sql,
                param: new DynamicParameters(entity).Output(entity, x => x.Code)
            );

            // Each list is optional: a null list adds no link rows, and every item is written with
            // its own INSERT call.
            if (entity.Users is not null)
                foreach (var user in entity.Users)
                    await InsertUserAsync(entity.Code, user.UserCode);

            if (entity.POS is not null)
                foreach (var item in entity.POS)
                    await InsertPosAsync(entity.Code, item.PosCode);

            if (entity.Wallets is not null)
                foreach (var item in entity.Wallets)
                    await InsertWalletAsync(entity.Code, item.WalletCode);
        }

        public async Task UpdateAsync(PointOfSale entity)
        {
            // PrintInvoiceReportName is not touched here, so the value written at insert stays.
            var sql = @"UPDATE Sl_PointOfSale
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

            await _connectionContext.ExecuteAsync(sql: sql, param: new DynamicParameters(entity));

            // Links are replaced, not merged: all existing rows for this code are deleted and the
            // current lists are re-inserted. A null or empty list therefore leaves that kind of
            // link empty. For example, if users {3,5} are stored and {5,9} are passed, the result
            // is exactly {5,9}.
            await DeleteUserAsync(entity.Code);
            await DeletePosAsync(entity.Code);
            await DeleteWalletAsync(entity.Code);

            if (entity.Users is not null)
                foreach (var user in entity.Users)
                    await InsertUserAsync(entity.Code, user.UserCode);

            if (entity.POS is not null)
                foreach (var item in entity.POS)
                    await InsertPosAsync(entity.Code, item.PosCode);

            if (entity.Wallets is not null)
                foreach (var item in entity.Wallets)
                    await InsertWalletAsync(entity.Code, item.WalletCode);
        }

        public async Task DeleteAsync(short code)
        {
            // Link rows are removed before the header row, so no link rows are left under a code
            // that no longer exists.
            await DeleteUserAsync(code);
            await DeletePosAsync(code);
            await DeleteWalletAsync(code);

            var sql = $"DELETE Sl_PointOfSale WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql: sql);
        }

        public async Task<PointOfSaleDto?> GetAsync(short code)
        {
            var sql = $@"SELECT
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
WHERE Ps.Code = {code}";

            // The three lists are loaded only when the header exists. For an unknown code the
            // method returns null without further queries.
            var record = await _connectionContext.QueryFirstOrDefaultAsync<PointOfSaleDto>(sql: sql);

            if (record is not null)
            {
                var users = await GetUserAsync(code);
                record.Users = users;

                var pos = await GetPosAsync(code);
                record.Pos = pos;

                var wallets = await GetWalletAsync(code);
                record.Wallets = wallets;
            }

            return record;
        }

        public async Task<ResultSet<PointOfSaleHeaderDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = 0
        )
        {
            // These are the same columns as GetAsync but with no WHERE clause, so the base
            // GetAllAsync applies filter, sort and page. The link lists are not loaded for these
            // headers.
            var sql = @"SELECT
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

            return await GetAllAsync<PointOfSaleHeaderDto>(sql: sql, filter: filter, pageNo: pageNo, sort: sort);
        }

        public async Task<ResultSet<ShortCodeNameDto>> GetItemsAsync(string? search = null, string? selectedCode = null)
        {
            // Search filters on Code and Name, selectedCode feeds the base sort helper, and the
            // result is always page 1.
            var sort = GetSortCombo(selectedCode, "Name");
            var filter = GetFilterCombo(search, "Code", "Name");

            var sql = @"SELECT 
   Code,
   Name
FROM Sl_PointOfSale";

            return await GetAllAsync<ShortCodeNameDto>(sql: sql, filter: filter, pageNo: 1, sort: sort);
        }

        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // The personnel code falls back to 0 when there is no login info, and the log is keyed
            // by the Code column.
            await InsertGeneralLogAsync(
                description: description,
                operationName: operationName,
                personnelCode: tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
                keyValue: keyValue,
                keyName: "Code",
                pageTitle: translate.GetValue("مرکز فروش pos"),
                tableName: ""
            );
        }

        /// <summary>
        /// Adds one user link row per call; InsertPosAsync and InsertWalletAsync do the same for
        /// their own link tables.
        /// </summary>
        private async Task InsertUserAsync(short code, int userCode)
        {
            var sql = $@"INSERT INTO Sl_PointOfSale_User(
   PointOfSaleCode,
   UserCode)
VALUES (
   {code},
   {userCode})";

            await _connectionContext.ExecuteAsync(sql: sql);
        }

        /// <summary>
        /// Removes every user link of the point of sale at once; update and delete both rely on
        /// this before re-inserting or removing the header.
        /// </summary>
        private async Task DeleteUserAsync(short code)
        {
            var sql = $"DELETE Sl_PointOfSale_User WHERE PointOfSaleCode = {code}";

            await _connectionContext.ExecuteAsync(sql: sql);
        }

        /// <summary>
        /// Returns the user codes linked to one point of sale, or an empty sequence when there are
        /// none. GetPosAsync and GetWalletAsync do the same for their tables.
        /// </summary>
        private async Task<IEnumerable<int>> GetUserAsync(short code)
        {
            var sql = $"SELECT UserCode FROM Sl_PointOfSale_User WHERE PointOfSaleCode = {code}";

            return await _connectionContext.QueryAsync<int>(sql: sql);
        }

        private async Task InsertPosAsync(short code, long posCode)
        {
            var sql = $@"INSERT INTO Sl_PointOfSale_Pos(
   PointOfSaleCode,
   PosCashCode)
VALUES (
   {code},
   {posCode})";

            await _connectionContext.ExecuteAsync(sql: sql);
        }

        private async Task DeletePosAsync(short code)
        {
            var sql = $"DELETE Sl_PointOfSale_Pos WHERE PointOfSaleCode = {code}";

            await _connectionContext.ExecuteAsync(sql: sql);
        }

        private async Task<IEnumerable<long>> GetPosAsync(short code)
        {
            var sql = $"SELECT PosCashCode FROM Sl_PointOfSale_Pos WHERE PointOfSaleCode = {code}";

            return await _connectionContext.QueryAsync<long>(sql: sql);
        }

        private async Task InsertWalletAsync(short code, long walletCode)
        {
            var sql = $@"INSERT INTO Sl_PointOfSale_Wallet(
   PointOfSaleCode,
   WalletCode)
VALUES (
   {code},
   {walletCode})";

            await _connectionContext.ExecuteAsync(sql: sql);
        }

        private async Task DeleteWalletAsync(short code)
        {
            var sql = $"DELETE Sl_PointOfSale_Wallet WHERE PointOfSaleCode = {code}";

            await _connectionContext.ExecuteAsync(sql: sql);
        }

        private async Task<IEnumerable<long>> GetWalletAsync(short code)
        {
            var sql = $"SELECT WalletCode FROM Sl_PointOfSale_Wallet WHERE PointOfSaleCode = {code}";

            return await _connectionContext.QueryAsync<long>(sql: sql);
        }
    }
}
