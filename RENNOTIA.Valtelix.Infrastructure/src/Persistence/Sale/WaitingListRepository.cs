/*
 * Stores a waiting list as a ReserveHeader row, with item rows in ReserveDetails and each item's
 * modifiers in Sl_WaitingListItem_ModifierDetail. InsertAsync writes the header, then each item
 * under the header's new identity, then each item's modifiers under that item's identity, so the
 * parent must be saved before its children. DeleteAsync removes the detail rows before the header.
 * GetAsync loads the header, then its items, then runs one modifier query per item. GetAllAsync
 * returns headers with totals summed from their details.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Domain.Entities.Sale.WaitingListAggregate;

using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale
{
    internal sealed class WaitingListRepository : GenericRepository, IWaitingListRepository
    {
        public WaitingListRepository(IConnectionContext connectionContext)
            : base(connectionContext)
        { }

        public async Task InsertAsync(WaitingList entity)
        {
            // Entity properties map onto legacy columns, for example CorrespondentCode to
            // CustomerCode and DateFa to DateLocal. SCOPE_IDENTITY supplies the generated header
            // code.
            string sql = @"INSERT INTO ReserveHeader(
   SaleSystemCode,
   CustomerCode,
   CustomerDesc,
   Description,
   UserCode,
   DateLocal)
VALUES(
   @SaleSystemCode,
   @CorrespondentCode,
   @CorrespondentTitle,
   @Summary,
   @IssuerUserCode,
   @DateFa)
SET @Code = SCOPE_IDENTITY()";

            // The new header code is written back into entity.Code before the items are inserted,
            // because each item needs it as its ReserveCode.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
                .Output(entity, x => x.Code));

            // A null Items collection saves just the header.
            if (entity.Items != null)
            {
                foreach (var i in entity.Items)
                    await InsertItemAsync(i, entity.Code);
            }
        }

        public async Task DeleteAsync(long code)
        {
            // Details are deleted first, so no ReserveDetails row is left pointing at a removed
            // header code.
            await DeleteItemAsync(code);

            string sql = $@"DELETE ReserveHeader WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<ResultSet<WaitingListHeaderDto>> GetAllAsync(byte saleSystemCode, string correspondentTitle, long? code)
        {
            // NetPrice combines the per-header sums of the details; for example, 1000 price, 100
            // discount, 90 tax and 10 toll gives 1000. The INNER JOIN to the grouped details
            // leaves out headers that have no items. CorrespondentTitle appends the stored
            // CustomerDesc after " - " only when it differs from the party's full name. The title
            // search doubles single quotes so the text stays inside the N'...' literal, and it
            // matches CustomerDesc.
            string sql = $@"SELECT 
   R.Code,
   SaleSystemCode,
   CorrespondentCode = CustomerCode,
   Summary = Description,
   IssuerUserCode = UserCode,
   DateLocal,
   NetPrice = SumPrice - SumDiscount + SumTax + SumToll,
   CorrespondentTitle = Th.FullNameFamil + CASE WHEN R.CustomerDesc <> Th.FullNameFamil  THEN ' - ' + R.CustomerDesc ELSE SPACE(0) END
FROM ReserveHeader R
LEFT JOIN TarafHV Th ON Th.Code = R.CustomerCode
INNER JOIN (
   SELECT 
       SumPrice = SUM(SumPrice),
       SumDiscount = SUM(Discount),
       SumTax = SUM(Tax),
       SumToll = SUM(Toll),
       ReserveCode
   FROM ReserveDetails
   GROUP BY ReserveCode 
) T ON T.ReserveCode = R.Code
WHERE SaleSystemCode = {saleSystemCode}
   {(correspondentTitle.IsNotEmpty() ? @" AND CustomerDesc LIKE N'%" + correspondentTitle.Replace("'", "''") + "%'" : "")}
   {(code.HasValue ? $" AND R.Code = {code}" : "")}";

            // No extra filter or sort is passed, and page 0 is requested.
            return await base.GetAllAsync<WaitingListHeaderDto>(sql, null, 0);
        }

        public async Task<WaitingListDto> GetAsync(long code)
        {
            // Only the three header fields are read. Items are attached separately.
            string sql = $@"SELECT 
   SaleSystemCode,
   CorrespondentCode = CustomerCode,
   Summary = [Description]
FROM ReserveHeader 
WHERE Code = {code} ";

            var result = await _connectionContext.QueryFirstOrDefaultAsync<WaitingListDto>(sql);
            result.Items = await GetItemsAsync(code);
            return result;
        }

        public async Task<long> GetMaxCodeAsync()
        {
            // Returns one more than the highest header code, or 1 when the table is empty.
            string sql = "SELECT ISNULL(MAX(Code),0)+1 FROM ReserveHeader";
            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }

        #region Helper Methods
        private async Task DeleteItemAsync(long headerCode)
        {
            string sql = $@"DELETE ReserveDetails WHERE ReserveCode = {headerCode}";
            await _connectionContext.ExecuteAsync(sql);
        }

        private async Task InsertItemAsync(WatingListItem entity, long waitingListCode)
        {
            // The header code is embedded in the SQL, while the item values are bound as
            // parameters. The item identity is returned into entity.Code and then used as each
            // modifier's WaitingListItemCode.
            string sql = $@"INSERT INTO ReserveDetails(
   ReserveCode,
   ProductCode,
   ProductPropertyCode,
   UnitCode,
   Amount,
   SerialNumber,
   SumPrice,
   Discount,
   Tax,
   Toll)
VALUES(
   {waitingListCode},
   @ProductCode,
   @ProductPropertyCode,
   @UnitCode,
   @Qty,
   @ProductSerialNumber,
   @SumPrice,
   @Discount,
   @Tax,
   @Toll)
SET @Code = SCOPE_IDENTITY()";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
                .Output(entity, x => x.Code));

            if (entity.Modifiers != null)
            {
                foreach (var m in entity.Modifiers)
                    await InsertModifierAsync(entity.Code, m.ModifierDetailCode, m.Price);
            }
        }

        private async Task<IEnumerable<WaitingListitemDto>> GetItemsAsync(long waitingListCode)
        {
            string sql = $@"SELECT 
   Code,
   ProductCode,
   ProductPropertyCode,
   ProductId,
   ProductSerialNumber = SerialNumber,
   UnitCode,
   Qty = Amount,
   SumPrice,
   Discount,
   Tax,
   Toll
FROM ReserveDetails
WHERE ReserveCode ={waitingListCode}";

            // Each item costs one more query for its modifiers. The assignments persist on the
            // returned objects because Dapper buffers the rows by default.
            var result = await _connectionContext.QueryAsync<WaitingListitemDto>(sql);
            foreach (var r in result)
                r.Modifiers = await GetItemModifiersAsync(r.Code);

            return result;
        }

        private async Task InsertModifierAsync(long itemCode, short modifierDetailCode, decimal? price)
        {
            string sql = $@"INSERT INTO Sl_WaitingListItem_ModifierDetail(
   WaitingListItemCode,
   ModifierDetailCode,
   Price)
VALUES(
   {itemCode},
   {modifierDetailCode},
   @Price)   ";

            // Price is bound as a parameter, so a null price is stored as NULL.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(new { Price = price }));
        }

        private async Task<IEnumerable<WaitingListitemModifierDto>> GetItemModifiersAsync(long itemCode)
        {
            // Code is the modifier detail code, not the link row's key. Name joins the modifier
            // header name and the detail name with ':', for example "Size:Large".
            string sql = $@"SELECT 
   Code = T1.ModifierDetailCode,
   Name = T3.Name + ':' + T2.Name,
   T1.Price
FROM Sl_WaitingListItem_ModifierDetail T1
INNER JOIN Sl_ModifierDetail T2 ON T2.Code = T1.ModifierDetailCode
INNER JOIN Sl_ModifierHeader T3 ON T3.Code = T2.ModifierCode
WHERE T1.WaitingListItemCode = {itemCode}";

            return await _connectionContext.QueryAsync<WaitingListitemModifierDto>(sql);
        }
        #endregion
    }
}
