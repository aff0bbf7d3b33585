using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Caching.Memory;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury
{
    internal sealed class CapitalDocumentRepository : GenericRepository, ICapitalDocumentRepository
    {
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;

        public CapitalDocumentRepository(IConnectionContext connectionContext, ITranslate translate, ITokenHelper tokenHelper)
            : base(connectionContext)
        {
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        public async Task InsertAsync(CapitalDocument entity)
        {
            // A Serial or Number of zero or less is generated inside the same batch as MAX+1 over
            // the whole table, across all fiscal years. For example, if the highest Code is 41,
            // the new voucher gets 42. The Output bindings write both values back to the entity.
            var sqlText = $@"{(entity.Serial <= 0 ? "SET @Serial = (SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_SanadTankhah WITH(NOLOCK))" : "")}
{(entity.Number <= 0 ? "SET @Number = (SELECT ISNULL(MAX(CodeUser),0)+1 FROM KHZ_SanadTankhah WITH(NOLOCK))" : "")}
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
            await _connectionContext.ExecuteAsync(sqlText, new DynamicParameters(entity)
                .Output(entity, x => x.Serial)
                .Output(entity, x => x.Number));

            // This must run after the header insert, because it relies on entity.Serial having
            // been filled in by the output parameter.
            await InsertItemsAsync(entity.Items, entity.Serial);
        }

        public async Task UpdateAccDocumentNumberAsync(long serial, long? accDocumentNumber, short fiscalYear)
        {
            // The cast to object lets the literal "NULL" and the number share one conditional
            // type. A null accDocumentNumber clears the link.
            var sqlText = $@"UPDATE KHZ_SanadTankhah SET
   CodeHs_Sanad = {(accDocumentNumber == null ? "NULL" : (object)accDocumentNumber)}
WHERE Code = {serial}
  AND SalMali = {fiscalYear}";

            await _connectionContext.ExecuteAsync(sqlText);
        }

        public async Task UpdateStateAsync(IEnumerable<long> serials, bool isConfirmed)
        {
            var sqlText = $@"UPDATE KHZ_SanadTankhah SET
   State = {(isConfirmed ? "1" : "0")} 
WHERE Code IN({serials.Join(",")}) ";

            await _connectionContext.ExecuteAsync(sqlText);
        }

        public async Task UpdateAsync(CapitalDocument entity)
        {
            // State, SalMali and User_Id are only written on insert. Confirmation goes through
            // UpdateStateAsync instead.
            var sqlText = @"UPDATE KHZ_SanadTankhah SET
   Code_Tankhah = @CapitalistCode,
   Date_SanadM = @Date,
   Tozihat = @Summary,
   CodeUser = @Number
WHERE Code = @Serial";

            await _connectionContext.ExecuteAsync(sqlText, new DynamicParameters(entity));

            // Rows to delete are collected before any insert. Otherwise newly inserted items,
            // which are not in the kept list, would be picked up and deleted. If no item has a
            // Code above zero, every stored item of the voucher is returned.
            var deletedItems = await GetDeletedItemsAsync(entity);

            if (deletedItems.Any())
                await DeleteItemsAsync(serials: [entity.Serial], itemCodes: deletedItems);

            var oldItems = entity.Items.Where(x => x.Code > 0);
            if (oldItems.Any())
                await UpdateItemsAsync(oldItems, entity.Serial);

            // Only Code == 0 counts as new. Items with a negative Code are neither updated nor
            // inserted.
            var newItems = entity.Items.Where(x => x.Code == 0);
            if (newItems.Any())
                await InsertItemsAsync(newItems, entity.Serial);
        }

        /// <summary>
        /// One UPDATE runs per item, with values taken from item.Account. Rows are matched by item
        /// Code alone, not by voucher.
        /// </summary>
        public async Task UpdateAccountAsync(CapitalDocument entity)
        {
            foreach (var item in entity.Items)
            {
                var sqlText = $@"UPDATE Khz_Riz_SanadTankhah SET
   CodeMoain = @SubsidiaryCode,
   CodeTafsil4 = @DetailCode,
   CodeProject = @ProjectCode,
   CodeMHazineh = @CostCenterCode
WHERE Code = {item.Code}";

                await _connectionContext.ExecuteAsync(sqlText, new DynamicParameters(item.Account));

            }
        }

        public async Task DeleteAsync(IEnumerable<long> serials)
        {
            // Item rows are removed before their headers, so no item is left pointing at a deleted
            // voucher.
            await DeleteItemsAsync(serials);
            var sqlText = "DELETE FROM KHZ_SanadTankhah WHERE Code IN (" + serials.Join(",") + ")";
            await _connectionContext.ExecuteAsync(sqlText);
        }

        public async Task<CapitalDocumentDto> GetAsync(long serial)
        {
            var sqlText = GetSql(serial: serial);
            var result = await _connectionContext.QueryFirstOrDefaultAsync<CapitalDocumentDto>(sqlText);
            // Items come back in [Index] order. GetItemSql also restricts them to the current
            // fiscal year.
            var items = (await GetAllItemAsync(documentSerial: serial, sort: "[Index]")).Result;
            result.Items = items;
            return result;
        }

        public async Task<ResultSet<CapitalDocumentHeaderDto>> GetAllAsync(
            DateTime? fromDate,
            DateTime? toDate,
            long? fromSerial,
            long? toSerial,
            bool? isConfirmed,
            long? capitalistCode,
            int? requestedUserCode = default,
            string? selectionCriteria = null,
            string? filter = null,
            string? sort = null,
            int pageNo = -1)
        {

            var sqlText = GetSql(fromSerial: fromSerial,
               toSerial: toSerial,
               fromDate: fromDate,
               toDate: toDate,
               isConfirmed: isConfirmed,
               capitalistCode: capitalistCode,
               requestedUserCode: requestedUserCode,
               selectionCriteria: selectionCriteria);

            return await base.GetAllAsync<CapitalDocumentHeaderDto>(
            sqlText: sqlText,
            filter: filter,
            pageNo: pageNo,
            sort: sort);
        }

        public async Task<CapitalDocumentActionDto> GetAllActionAsync(
            string actionFooter,
            DateTime? fromDate,
            DateTime? toDate,
            long? fromSerial,
            long? toSerial,
            bool? isConfirmed,
            long? capitalistCode,
            int? requestedUserCode = default,
            string? selectionCriteria = null,
            string? filter = null)
        {
            var sqlText = GetSql(fromSerial: fromSerial,
               toSerial: toSerial,
               fromDate: fromDate,
               toDate: toDate,
               isConfirmed: isConfirmed,
               capitalistCode: capitalistCode,
               requestedUserCode: requestedUserCode,
               selectionCriteria: selectionCriteria);

            return await GetActionFooterAsync<CapitalDocumentActionDto>(actionFooter, sqlText, filter);
        }

        public async Task<ResultSet<CapitalDocumentItemDto>> GetAllItemAsync(
            long? documentSerial,
            string? filter = null,
            string? sort = null,
            int pageNo = -1)
        {
            var sqlText = GetItemSql(documentSerial);
            return await base.GetAllAsync<CapitalDocumentItemDto>(
            sqlText: sqlText,
            filter: filter,
            pageNo: pageNo,
            sort: sort);
        }

        public async Task<CapitalDocumentItemActionDto> GetAllItemActionAsync(
            string actionFooter,
            long? documentSerial,
            string? filter = null)
        {
            var sqlText = GetItemSql(documentSerial);
            return await GetActionFooterAsync<CapitalDocumentItemActionDto>(actionFooter, sqlText, filter);
        }

        public async Task<IEnumerable<long>> GetAccDocumentNumbersAsync(IEnumerable<long> serials, short? fiscalYear = null)
        {
            // Vouchers with no linked accounting document contribute nothing. The fiscal year
            // filter applies only when one is passed.
            var sqlText = $@"SELECT CodeHs_Sanad
FROM KHZ_SanadTankhah WITH(NOLOCK) 
WHERE Code IN ({serials.Join(",")}) 
  AND CodeHs_Sanad IS NOT NULL 
  {(fiscalYear == null ? "" : $"AND SalMali={fiscalYear}")}";

            return await _connectionContext.QueryAsync<long>(sqlText);
        }

        public async Task<IEnumerable<CapitalDocumentHeaderLiteDto>> GetAllLiteAsync(IEnumerable<long> serials)
        {
            var sqlText = $@"SELECT 
   Serial = Code,
   IsConfirmed = State,
   AccDocumentNumber = CodeHs_Sanad 
FROM Khz_SanadTankhah WITH(NOLOCK) 
WHERE Code IN ({serials.Join(",")})";
            return await _connectionContext.QueryAsync<CapitalDocumentHeaderLiteDto>(sqlText);
        }

        public async Task<bool> HasLinkCapitalistAsync(long capitalistCode)
        {
            var sqlText = $@"SELECT COUNT(*) 
FROM KHZ_SanadTankhah 
WHERE Code_Tankhah = {capitalistCode}";
            // True when any voucher in any fiscal year references the capitalist.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlText) > 0;
        }

        public async Task<long> GetMaxNumberAsync(long capitalistCode)
        {
            // The next number is scoped to one capitalist within the current fiscal year. For
            // example, if that capitalist's highest CodeUser is 7, this returns 8, and it returns
            // 1 when there is none. InsertAsync instead uses the table-wide maximum.
            var sqlText = $@"SELECT ISNULL(MAX(CodeUser),0)+1 
FROM KHZ_SanadTankhah
WHERE Code_Tankhah = {capitalistCode}
  AND SalMali = {_tokenHelper.LoginInfo!.CurrentYear.ToShort(-1)}";

            return await _connectionContext.ExecuteScalarAsync<long>(sqlText);
        }

        public async Task<long> GetMaxSerialAsync()
        {
            // The serial is table-wide and ignores the fiscal year, so it matches the rule
            // InsertAsync uses for Code.
            var sqlText = @"SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_SanadTankhah";
            return await _connectionContext.ExecuteScalarAsync<long>(sqlText);
        }

        /// <summary>
        /// The user code falls back to 0 when there is no login info.
        /// </summary>
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
            => await InsertGeneralLogAsync(
                    description,
                    operationName,
                    _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
                    keyValue,
                    "Serial",
                    _translate.GetValue("سند تنخواه"),
                    "");
        #region locals

        private async Task InsertItemsAsync(IEnumerable<CapitalDocumentItem> items, long documentSerial)
        {
            foreach (var item in items)
            {
                // The item Code is MAX+1 over the whole item table, not per voucher. It is written
                // back to item.Code through the Output binding.
                var sqlText = $@"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Khz_Riz_SanadTankhah WITH(NOLOCK))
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

                await _connectionContext.ExecuteAsync(sqlText, new DynamicParameters(item)
                    .Output(item, x => x.Code));
            }
        }

        private async Task UpdateItemsAsync(IEnumerable<CapitalDocumentItem> items, long documentSerial)
        {
            foreach (var item in items)
            {
                var sqlText = $@"UPDATE Khz_Riz_SanadTankhah SET
   Radif = @Index,
   DatePeyGiriM = @TrackingDate,
   CodePeyGiri = @TrackingCode,
   Summery = @Summary,
   Mablagh = @Amount
WHERE Code = @Code
  AND Code_Sanad = {documentSerial}";

                await _connectionContext.ExecuteAsync(sqlText, new DynamicParameters(item));
            }
        }

        private async Task DeleteItemsAsync(IEnumerable<long> serials, IEnumerable<long>? itemCodes = null)
        {
            // With itemCodes null, every item of the given vouchers is deleted. Otherwise only the
            // listed codes within those vouchers are deleted.
            var sqlText = "DELETE Khz_Riz_SanadTankhah \r\n" +
                $"WHERE Code_Sanad IN (" + serials.Join(",") + ")\r\n" +
                (itemCodes == null ? "" : "AND Code IN (" + itemCodes.Join(",") + ")");

            await _connectionContext.ExecuteAsync(sqlText);
        }

        private async Task<IEnumerable<long>> GetDeletedItemsAsync(CapitalDocument entity)
        {
            var sqlText = $@"SELECT Code
FROM Khz_Riz_SanadTankhah
WHERE Code_Sanad = {entity.Serial}
{(entity.Items.Any(x => x.Code > 0) ?
    "AND Code NOT IN (" + entity.Items.Where(x => x.Code > 0).Select(x => x.Code).Join(",") + ")" : "")}";

            return await _connectionContext.QueryAsync<long>(sqlText);
        }

        /// <summary>
        /// Results are always limited to the current login's fiscal year. When requestedUserCode is
        /// given, only capitalists with a Khz_TankhahUser row for that user remain. When it is
        /// null, the LEFT JOIN matches user code 0 and no rows are dropped.
        /// </summary>
        private string GetSql(
          long? fromSerial = default,
         long? toSerial = default,
         DateTime? fromDate = default,
         DateTime? toDate = default,
         bool? isConfirmed = default,
         long? capitalistCode = default,
         long? serial = default,
         int? requestedUserCode = default,
         string? selectionCriteria = null)
       => $@"SELECT DISTINCT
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
WHERE SalMali= {_tokenHelper.LoginInfo!.CurrentYear.ToShort(-1)}
{(fromSerial == null ? "" : $"AND Code >= {fromSerial} ")} 
{(toSerial == null ? "" : $"AND Code <= {toSerial}")}
{(fromDate == null ? "" : "AND Date_SanadM >= " + fromDate.GetSystemDateToSql())}
{(toDate == null ? "" : "AND Date_SanadM <= " + toDate.GetSystemDateToSql() + " ")}
{(capitalistCode == null ? "" : $"AND CodeTankhahDar = {capitalistCode}")}
{(isConfirmed == null ? "" : $"AND State = {isConfirmed.ToInt(-1)} ")}
{(serial == null ? "" : $"AND Code={serial}")}
{(selectionCriteria.IsEmpty() ? "" : "AND Code IN (" + ToCodeList(selectionCriteria!) + ")")}
{(requestedUserCode == null ? "" : "AND T2.CodeUser IS NOT NULL")}";


        /// <summary>
        /// Each entry is parsed as a long, so only numbers reach the IN list. For example, "3,
        /// 5,,7" becomes "3,5,7". A non-numeric entry throws FormatException.
        /// </summary>
        private static string ToCodeList(string codes)
            => codes.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(x => long.Parse(x))
                .Join(",");

        private string GetItemSql(long? documentSerial)
        => $@"SELECT 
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
WHERE SalMali = {_tokenHelper.LoginInfo!.CurrentYear.ToShort(-1)}
{(documentSerial == null ? "" : $"AND Code_Sanad= {documentSerial}")}";

        #endregion
    }
}
