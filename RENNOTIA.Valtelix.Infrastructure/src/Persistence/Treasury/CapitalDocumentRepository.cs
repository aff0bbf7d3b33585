/*
 * Reads and writes capital document headers in KHZ_SanadTankhah and their items in
 * Khz_Riz_SanadTankhah by sending SQL text over the shared connection context. List and item
 * queries come from GetSql and GetItemSql, and the base class then applies filtering, sorting and
 * paging. Footer figures are computed by GetActionFooterAsync over the same item query. Deletion
 * removes item rows before header rows, and numbering and link checks are scalar queries keyed on
 * the capitalist code.
 */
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
    internal sealed partial class CapitalDocumentRepository : GenericRepository, ICapitalDocumentRepository
    {
        private readonly ITranslate _translate;
        /// <summary>
        /// Supplies the login info whose current year limits numbering in GetMaxNumberAsync.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;

        #region ICapitalDocumentRepository
        /// <summary>
        /// The update matches both serial and fiscal year, so a row with the same serial in another
        /// year is left unchanged.
        /// </summary>
        public async Task UpdateAccDocumentNumberAsync(long serial, long? accDocumentNumber, short fiscalYear)
        {
            // A null accDocumentNumber writes the literal NULL, which clears the link.
            var sqlText = $@"UPDATE KHZ_SanadTankhah SET
   CodeHs_Sanad = {(accDocumentNumber == null ? "NULL" : accDocumentNumber)}
WHERE Code = {serial}
  AND SalMali = {fiscalYear}";

            await _connectionContext.ExecuteAsync(sqlText);
        }

        /// <summary>
        /// Item rows are deleted before their headers, so no item row is left referring to a
        /// removed header.
        /// </summary>
        public async Task DeleteAsync(IEnumerable<long> serials)
        {
            await DeleteItemsAsync(serials);
            var sqlText = "DELETE FROM KHZ_SanadTankhah WHERE Code IN (" + serials.Join(",") + ")";
            await _connectionContext.ExecuteAsync(sqlText);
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

            // Only the range and flag arguments shape the query text; filter, sort and pageNo are
            // passed to the base call that runs it.
            var sqlText = GetSql(fromSerial: fromSerial,
               toSerial: toSerial,
               fromDate: fromDate,
               toDate: toDate,
               isConfirmed: isConfirmed,
               capitalistCode: capitalistCode,
               requestedUserCode: requestedUserCode,
               selectionCriteria: selectionCriteria);

            return await base.GetAllAsync<CapitalDocumentHeaderDto>(
            sqlCommand: sqlText,
            filter: filter,
            pageNo: pageNo,
            sort: sort);
        }

        public async Task<ResultSet<CapitalDocumentItemDto>> GetAllItemAsync(
            long? documentSerial,
            string? filter = null,
            string? sort = null,
            int pageNo = -1)
        {
            var sqlText = GetItemSql(documentSerial);
            return await base.GetAllAsync<CapitalDocumentItemDto>(
            sqlCommand: sqlText,
            filter: filter,
            pageNo: pageNo,
            sort: sort);
        }

        public async Task<CapitalDocumentItemActionDto> GetAllItemActionAsync(
            string actionFooter,
            long? documentSerial,
            string? filter = null)
        {
            // The footer is computed over the same item query that GetAllItemAsync pages through.
            var sqlText = GetItemSql(documentSerial);
            return await GetActionFooterAsync<CapitalDocumentItemActionDto>(actionFooter, sqlText, filter);
        }

        public async Task<IEnumerable<long>> GetAccDocumentNumbersAsync(IEnumerable<long> serials, short? fiscalYear = null)
        {
            // Only headers that have a linked number are returned. The year condition is added
            // only when fiscalYear is given, so serials 5 and 7 with no year give just WHERE Code
            // IN (5,7) plus the not-null check.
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
            // Any count above zero means at least one header refers to this capitalist through
            // Code_Tankhah.
            var sqlText = $@"SELECT COUNT(*) 
FROM KHZ_SanadTankhah 
WHERE Code_Tankhah = {capitalistCode}";
            return await _connectionContext.ExecuteScalarAsync<long>(sqlText) > 0;
        }

        public async Task<long> GetMaxNumberAsync(long capitalistCode)
        {
            // Gives the next number within the current year for one capitalist. If the highest
            // CodeUser is 12 the result is 13, and with no rows ISNULL turns the missing maximum
            // into 0, giving 1.
            var sqlText = $@"SELECT ISNULL(MAX(CodeUser),0)+1 
FROM KHZ_SanadTankhah
WHERE Code_Tankhah = {capitalistCode}
  AND SalMali = {_tokenHelper.LoginInfo!.CurrentYear.ToShort(-1)}";

            return await _connectionContext.ExecuteScalarAsync<long>(sqlText);
        }

        private async Task DeleteItemsAsync(IEnumerable<long> serials, IEnumerable<long>? itemCodes = null)
        {
            // With itemCodes null every item of the given serials is removed; otherwise only the
            // listed item codes within those serials are removed.
            var sqlText = "DELETE Khz_Riz_SanadTankhah \r\n" +
                $"WHERE Code_Sanad IN (" + serials.Join(",") + ")\r\n" +
                (itemCodes == null ? "" : "AND Code IN (" + itemCodes.Join(",") + ")");

            await _connectionContext.ExecuteAsync(sqlText);
        }


        /// <summary>
        /// Splits on commas, trims and drops empty entries, then parses each entry as a long before
        /// joining them again, so " 3, ,4" becomes "3,4". Any entry that is not a number makes
        /// long.Parse throw.
        /// </summary>
        private static string ToCodeList(string codes)
            => codes.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(x => long.Parse(x))
                .Join(",");

        #endregion
    }
}
