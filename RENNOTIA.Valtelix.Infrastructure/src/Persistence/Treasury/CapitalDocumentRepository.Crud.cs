/*
 * Stores capital documents and their items in KHZ_SanadTankhah and Khz_Riz_SanadTankhah through
 * Dapper over the shared connection context, and builds the SQL used to read them back.
 * InsertAsync writes the header first, letting SQL assign Serial and Number when they are not
 * positive, and reads them back through output parameters so the items can be linked to the new
 * serial. UpdateAsync rewrites the header and then reconciles the items against the stored rows by
 * deleting, updating and inserting. Reads go through GetSql and GetItemSql, which always restrict
 * rows to the fiscal year in the current login info.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate;
using RENNOTIA.Valtelix.Application.Responses;
using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury
{
    internal sealed partial class CapitalDocumentRepository : GenericRepository, ICapitalDocumentRepository
    {
        #region Fields
        #endregion

        #region Builder
        /// <summary>
        /// The translator supplies the confirmed and not-confirmed labels and the log category, and
        /// the token helper supplies the current fiscal year and the user code.
        /// </summary>
        public CapitalDocumentRepository(IConnectionContext connectionContext
            , ITranslate translate
            , ITokenHelper tokenHelper) : base(connectionContext)
        {
            _translate = translate;
            _tokenHelper = tokenHelper;
        }
        #endregion

        #region ICapitalDocumentRepository
        public async Task InsertAsync(CapitalDocument entity)
        {
            // When Serial is not positive, the batch sets @Serial to the highest Code plus one, so
            // a maximum of 41 gives 42 and an empty table gives 1 through ISNULL. Number is
            // handled the same way from CodeUser. A positive value is inserted exactly as given.
            var sql = $@"{(entity.Serial <= 0 
                ? $"SET @Serial = (SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_SanadTankhah WITH(NOLOCK))" 
                : "")}
{(entity.Number <= 0 
                ? $"SET @Number = (SELECT ISNULL(MAX(CodeUser),0)+1 FROM KHZ_SanadTankhah WITH(NOLOCK))" 
                : "")}
INSERT INTO KHZ_SanadTankhah(  
   Code,         
   Code_Tankhah,
   Date_SanadM,
   Tozihat,
   User_Id,
   State,
   SalMali,
   CodeUser) 
VALUES(
   @Serial,
   @CapitalistCode,
   @Date,
   @Summary,
   @IssuerUserCode,
   @IsConfirmed,
   @FiscalYear,
   @Number) ";

            // Marking Serial and Number as outputs writes the values set inside the batch back
            // onto the entity, which the item insert below depends on.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Serial).Output(entity, x => x.Number));

            // Items must be inserted after the header because each item row stores the header's
            // serial in Code_Sanad.
            await InsertItemsAsync(entity.Items, entity.Serial);
        }
        public async Task UpdateStateAsync(IEnumerable<long> serials, bool isConfirmed)
        {
            // State is written as the literal 1 or 0, and the serials are joined with commas, so
            // serials 5 and 7 give "Code IN(5,7)".
            var sql = $@"UPDATE KHZ_SanadTankhah SET
   State = {(isConfirmed ? "1" : "0")} 
WHERE Code IN({serials.Join(",")}) ";

            await _connectionContext.ExecuteAsync(sql);
        }
        public async Task UpdateAsync(CapitalDocument entity)
        {
            // Only these four header columns change, so User_Id, State and SalMali keep their
            // stored values.
            var sql = @"UPDATE KHZ_SanadTankhah SET
   Code_Tankhah = @CapitalistCode,
   Date_SanadM = @Date,
   Tozihat = @Summary,
   CodeUser = @Number
WHERE Code = @Serial";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

            // The codes to delete are read from the database before any new item is inserted, so
            // the comparison covers only rows that already existed.
            var deletedItems = await GetDeletedItemsAsync(entity);
            if (deletedItems.Any())
            {
                await DeleteItemsAsync(new[] { entity.Serial }, deletedItems);
            }

            // An item with a positive Code is treated as an existing row and one with Code 0 as
            // new, so an item with a negative Code is neither updated nor inserted.
            var existingItems = entity.Items.Where(x => x.Code > 0);
            if (existingItems.Any())
            {
                await UpdateItemsAsync(existingItems, entity.Serial);
            }

            var newItems = entity.Items.Where(x => x.Code == 0);
            if (newItems.Any())
            {
                await InsertItemsAsync(newItems, entity.Serial);
            }
        }
        public async Task UpdateAccountAsync(CapitalDocument entity)
        {
            // Each item gets its own UPDATE, with the account values taken from item.Account and
            // the row chosen by the item's Code.
            foreach (var item in entity.Items)
            {
                var sql = $@"UPDATE Khz_Riz_SanadTankhah SET
   CodeMoain = @SubsidiaryCode,
   CodeTafsil4 = @DetailCode,
   CodeProject = @ProjectCode,
   CodeMHazineh = @CostCenterCode
WHERE Code = {item.Code}";

                await _connectionContext.ExecuteAsync(sql, new DynamicParameters(item.Account));
            }
        }
        public async Task<CapitalDocumentDto> GetAsync(long serial)
        {
            // With only serial set, the query matches that Code within the current fiscal year.
            var sql = GetSql(serial: serial);

            var result = await _connectionContext.QueryFirstOrDefaultAsync<CapitalDocumentDto>(sql);

            // When no document with this serial exists in the current fiscal year, result is null
            // and is returned as is. Items are always ordered by their Index
            // column.
            if (result == null)
            {
                return result;
            }
            result.Items = (await GetAllItemAsync(serial, sort: "[Index]")).Result;

            return result;
        }
        public async Task<CapitalDocumentActionDto> GetAllActionAsync(string actionFooter
            , DateTime? fromDate
            , DateTime? toDate
            , long? fromSerial
            , long? toSerial
            , bool? isConfirmed
            , long? capitalistCode
            , int? requestedUserCode = default
            , string selectionCriteria = default
            , string filter = default)
        {
            // The optional filters are turned into a query here, and that query is passed on with
            // the footer and filter.
            var sql = GetSql(fromSerial: fromSerial
                , toSerial: toSerial
                , fromDate: fromDate
                , toDate: toDate
                , isConfirmed: isConfirmed
                , capitalistCode: capitalistCode
                , requestedUserCode: requestedUserCode
                , selectionCriteria: selectionCriteria);

            return await GetActionFooterAsync<CapitalDocumentActionDto>(actionFooter, sql, filter);
        }
        public async Task<long> GetMaxSerialAsync()
        {
            // The result is the next free serial across all fiscal years, with 1 returned for an
            // empty table.
            var sql = $@"SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_SanadTankhah";

            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }
        public async Task InsertLogAsync(string description
            , string operationName
            , string keyValue)
        {
            // When there is no login info the user code logged is 0. The key field is recorded as
            // "Serial", and the category is the translated label.
            await InsertGeneralLogAsync(description
                , operationName
                , _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0
                , keyValue
                , "Serial"
                , _translate.GetValue("سند تنخواه"));
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Each item's Code is computed as the highest Code in the whole item table plus one. It is
        /// written back through the output parameter, so the caller's items carry their new codes
        /// afterwards.
        /// </summary>
        private async Task InsertItemsAsync(IEnumerable<CapitalDocumentItem> items, long documentSerial)
        {
            foreach (var item in items)
            {
                var sql = $@"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Khz_Riz_SanadTankhah WITH(NOLOCK))
INSERT INTO Khz_Riz_SanadTankhah(
   Code,
   Code_Sanad,
   Mablagh,     
   Summery,
   DatePeyGiriM,
   CodePeyGiri,
   Radif) 
VALUES(
   @Code,                           
   {documentSerial},
   @Amount,
   @Summary,
   @TrackingDate,
   @TrackingCode,
   @Index) ";

                await _connectionContext.ExecuteAsync(sql, new DynamicParameters(item).Output(item, x => x.Code));
            }
        }
        /// <summary>
        /// The Code_Sanad condition means an item code that belongs to another document updates
        /// nothing.
        /// </summary>
        private async Task UpdateItemsAsync(IEnumerable<CapitalDocumentItem> items, long documentSerial)
        {
            foreach (var item in items)
            {
                var sql = $@"UPDATE Khz_Riz_SanadTankhah SET
   Radif = @Index,
   DatePeyGiriM = @TrackingDate,
   CodePeyGiri = @TrackingCode,
   Summery = @Summary,
   Mablagh = @Amount
WHERE Code = @Code
  AND Code_Sanad = {documentSerial}";

                await _connectionContext.ExecuteAsync(sql, new DynamicParameters(item));
            }
        }
        /// <summary>
        /// The query returns the stored codes of this document that are not among the entity's
        /// positive item codes. For example, stored rows 10, 11 and 12 with entity items 10 and 12
        /// give "AND Code NOT IN (10,12)" and return 11. When no item has a positive Code, the
        /// condition is dropped and every stored row of the document is returned.
        /// </summary>
        private async Task<IEnumerable<long>> GetDeletedItemsAsync(CapitalDocument entity)
        {
            var sql = $@"SELECT Code
FROM Khz_Riz_SanadTankhah
WHERE Code_Sanad = {entity.Serial}
{(entity.Items.Any(x => x.Code > 0) ? $"AND Code NOT IN ({entity.Items.Where(x => x.Code > 0).Select(x => x.Code).Join(",")})" : "")}";

            return await _connectionContext.QueryAsync<long>(sql);
        }
        private string GetSql(long? fromSerial = default
            , long? toSerial = default
            , DateTime? fromDate = default
            , DateTime? toDate = default
            , bool? isConfirmed = default
            , long? capitalistCode = default
            , long? serial = default
            , int? requestedUserCode = default
            , string? selectionCriteria = default)
        {
            // A null filter adds no condition, while the fiscal-year filter is always applied. The
            // user join uses 0 when requestedUserCode is null. When requestedUserCode has a value,
            // the closing IS NOT NULL check keeps only capitalists linked to that user in
            // Khz_TankhahUser.
            return $@"SELECT DISTINCT
   CapitalistCode = T1.CodeTankhahDar,
   CapitalistName =[Name],
   Serial=Code,
   AccDocumentNumber=CodeHs_Sanad,
   Number = T1.CodeUser,
   Summary=Tozihat,
   Date = Date_SanadM,
   IsConfirmed =[State],
   FiscalYear = SalMali,
   CapitalistSubsidiaryAccountCode = MoainTankhah,
   CapitalistDetailAccountId = IdTf4,
   CapitalistProjectAccountId = IDTf5,
   CapitalistCostCenterAccountId = IDTf6,
   CapitalistDetailAccountCode = Hesab_No,
   CapitalistProjectAccountCode = Tafsil5Tankhah,
   CapitalistCostCenterAccountCode = Tafsil6Tankhah,
   CapitalistSubsidiaryAccountName = NameMoainTankhah,
   CapitalistDetailAccountName = Namef4,
   CapitalistProjectAccountName = Namef5,
   CapitalistCostCenterAccountName = Namef6,
   SumAmount = Sum_Mablagh,
   IsConfirmedName= CASE WHEN [State] = 1 THEN N'{_translate.Confirmed}' ELSE N'{_translate.NotConfirmed}' END,
   IssuerUserCode = User_Id
FROM v_KHZ_SanadTankhah T1
LEFT JOIN Khz_TankhahUser T2 ON T1.CodeTankhahDar = T2.CodeTankhahdar AND T2.CodeUser = {requestedUserCode.GetValueOrDefault()}
WHERE SalMali= {_tokenHelper.LoginInfo.CurrentYear.ToShort()}
{(fromSerial.HasValue ? $"AND Code >= {fromSerial} " : "")} 
{(toSerial.HasValue ? $"AND Code <= {toSerial}" : "")}
{(fromDate.HasValue ? $"AND Date_SanadM >= {fromDate.GetSystemDateToSql()}" : "")}
{(toDate.HasValue ? $"AND Date_SanadM <= {toDate.GetSystemDateToSql()} " : "")}
{(capitalistCode.HasValue ? $"AND CodeTankhahDar = {capitalistCode}" : "")}
{(isConfirmed.HasValue ? $"AND State = {isConfirmed.ToInt()} " : "")}
{(serial.HasValue ? $"AND Code={serial}" : "")}
{(selectionCriteria.IsNotEmpty() ? $"AND Code IN ({ToSerialList(selectionCriteria!)})" : "")}
{(requestedUserCode.HasValue ? $"AND T2.CodeUser IS NOT NULL" : "")}";
        }
        /// <summary>
        /// Each comma-separated entry is trimmed and parsed as a long with the invariant culture,
        /// so "5, 7,,9" becomes "5,7,9". An entry that is not numeric makes long.Parse throw a
        /// FormatException.
        /// </summary>
        private static string ToSerialList(string selectionCriteria)
        {
            return selectionCriteria
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(x => long.Parse(x, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture))
                .Join(",");
        }
        /// <summary>
        /// The join to the header limits items to the current fiscal year. The left joins leave
        /// account names null when no account matches, instead of dropping the item. Without
        /// documentSerial, the query returns every item of that year.
        /// </summary>
        private string GetItemSql(long? documentSerial)
        {
            return $@"SELECT 
   Rz.Code,
   DocumentSerial=Rz.Code_Sanad,
   Amount=Rz.Mablagh,
   SubsidiaryAccountCode=Rz.CodeMoain,
   SubsidiaryAccountName=Mo.Name,
   DetailAccountCode=Rz.CodeTafsil4,
   DetailAccountId=Tf4.ID,
   DetailAccountName=Tf4.Name,
   ProjectAccountCode = Rz.CodeProject,
   ProjectAccountId=TfPr.ID,
   ProjectAccountName=TfPr.Name,
   CostCenterAccountCode = Rz.CodeMHazineh,
   CostCenterAccountId=TfMh.ID,
   CostCenterAccountName=TfMh.Name,
   TrackingDate = Rz.DatePeyGiriM,
   TrackingCode = Rz.CodePeyGiri,
   Summary = Rz.Summery,
   [Index]= Rz.Radif
FROM Khz_Riz_SanadTankhah Rz 
INNER JOIN Khz_SanadTankhah Sn ON Sn.Code = Rz.Code_Sanad 
LEFT JOIN Tblmoain Mo ON Mo.Code = Rz.CodeMoain 
LEFT JOIN Tbltafzili Tf4 ON tf4.Code = Rz.CodeTafsil4 
LEFT JOIN Tbltafzili TfPr ON tfPr.Code = Rz.CodeProject 
LEFT JOIN Tbltafzili TfMh ON tfMh.Code = Rz.CodeMHazineh 
WHERE SalMali = {_tokenHelper.LoginInfo.CurrentYear.ToShort()}
{(documentSerial.HasValue ? $"AND Code_Sanad= {documentSerial}" : "")}";
        }
        #endregion
    }
}
