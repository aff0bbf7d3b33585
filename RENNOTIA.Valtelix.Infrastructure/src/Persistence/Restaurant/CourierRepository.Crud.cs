/*
 * Stores and reads couriers in SQL Server through Dapper on the inherited `_connectionContext`. It
 * inserts, updates and deletes `Res_Courier` rows, removes the invoice-item links in
 * `Res_Courier_Transport`, and returns courier details joined to `TarafHV` for the name. It also
 * reports each active courier's delivered orders and outstanding balance for a fiscal year. The
 * balance formula appears in both `GetItemsAsync` and `GetRemainedAmountAsync`, so a change to one
 * must be copied to the other.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;
using static RENNOTIA.Valtelix.Infrastructure.Persistence.GenericRepository;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;
public sealed partial class CourierRepository : GenericRepository ,ICourierRepository
{
    #region Contructors
    private ITokenHelper crm;
    #endregion
    /// <summary>
    /// A `Code` of zero or less lets the database pick the next code as MAX(Code)+1, or 1 on an
    /// empty table. For example, with existing codes up to 7, the new row gets 8. A positive `Code`
    /// is inserted as given.
    /// </summary>
    public async Task InsertAsync(Courier entity)
    {
        var sql = @$"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Res_Courier ) " : "")}
INSERT INTO Res_Courier(
   Code,
   VehicleType,
   PlateNumber,
   IsActive,
   Summary,
   CorrespondentCode,
   MaxUnsettledAmount,
   Share,
   ShareIsPercent)
VALUES(
   @Code,
   @VehicleType,
   @PlateNumber,
   @IsActive,
   @Summary,
   @CorrespondentCode,
   @MaxUnsettledAmount,
   @Share,
   @ShareIsPercent)";
        // `Output` makes `@Code` an in/out parameter. After the command runs, Dapper writes the
        // value back into `entity.Code`, so callers see the generated code on the same object.
        await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity).Output(entity, x => x.Code)
            );
    }
    /// <summary>
    /// With no `courierCorrespondentCode`, every courier's link to the invoice item is deleted.
    /// With a value, only that courier's link is removed.
    /// </summary>
    public async Task DeleteOrderingAsync(long invoiceItemCode,long? courierCorrespondentCode=null)
    {
        string sql = $"DELETE Res_Courier_Transport \r\nWHERE InvoiceItemCode = {invoiceItemCode}\r\n{(courierCorrespondentCode.HasValue ? $"AND CorrespondentCode = {courierCorrespondentCode}" : "")}";
        await _connectionContext.ExecuteAsync(
            sql
            );
    }
    /// <summary>
    /// Rows are matched by `Code`, which must already be set. `Code` and `CorrespondentCode`
    /// themselves are never changed by this update.
    /// </summary>
    public async Task UpdateAsync(Courier entity)
    {
        var sql = "UPDATE Res_Courier\r\nSET\r\n   VehicleType = @VehicleType,\r\n   PlateNumber = @PlateNumber,\r\n   IsActive = @IsActive,\r\n   Summary = @Summary,\r\n   MaxUnsettledAmount = @MaxUnsettledAmount,\r\n   Share = @Share,\r\n   ShareIsPercent = @ShareIsPercent\r\nWHERE Code = @Code";
        await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity)
            );
    }
    /// <summary>
    /// Only the `Res_Courier` row is deleted. `Res_Courier_Transport` rows for that courier are
    /// left as they are.
    /// </summary>
    public async Task DeleteAsync(short code)
    {
        string sql = $"DELETE Res_Courier WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(
            sql
            );
    }
    /// <summary>
    /// Passing 0 drops the filter, so the first courier row the query happens to return comes back
    /// (the query has no ORDER BY). No match yields null. The INNER JOIN hides couriers that have
    /// no `TarafHV` row. `VehicleTypeName` is one label for `VehicleType` 0 and the other label for
    /// any other value.
    /// </summary>
    public async Task<CourierDto> GetByCorrespondentCodeAsync(long correspondentCode)
    {
        var sql = "SELECT\r\n   T1.Code,\r\n   T1.CorrespondentCode,\r\n   Name = T2.fullnamefamil,\r\n   T1.PlateNumber,\r\n   T1.IsActive,\r\n   T1.MaxUnsettledAmount,\r\n   T1.Summary,\r\n   T1.VehicleType,\r\n   VehicleTypeName = CASE WHEN T1.VehicleType = 0 THEN N'موتور' ELSE N'ماشین' END,\r\n   T1.Share,\r\n   T1.ShareIsPercent\r\nFROM Res_Courier T1\r\nINNER JOIN TarafHV T2 ON T1.CorrespondentCode = T2.Code\r\nWHERE 1=1\r\n" +
            (correspondentCode != 0 ? $"AND T1.CorrespondentCode={correspondentCode}" : "");
        return await _connectionContext.QueryFirstOrDefaultAsync<CourierDto>(sql);
    }
    /// <summary>
    /// Lists only active couriers, on page 1, sorted by `DeliveredOrderCount` then `Name`. The
    /// returned `Code` column holds the courier's `CorrespondentCode`, not `Res_Courier.Code`.
    /// </summary>
    public async Task<ResultSet<CourierItemDto>> GetItemsAsync(short fiscalYear,DateTime? date=null, string? search = null, string? selectedCode = null)
    {
        var filterCombo = GetFilterCombo(search, "Code", "Name");
        // T3 counts distinct invoice numbers per courier, limited to one `RegDate` day when `date`
        // is given. A courier with no transports gets a NULL count. T4 adds up amount minus
        // discount plus tax plus levy over the fiscal year. T5 first groups by invoice, so each
        // invoice's payments are summed once even when it has several transport rows.
        // `RemainedAmount` is T4 minus T5 with missing sums taken as 0. For example, 500 billed
        // and 200 paid gives 300.
        string sql = $"SELECT\r\n   MaxUnsettledAmount= T1.MaxUnsettledAmount,       \r\n   Code = T1.CorrespondentCode,\r\n   Name = T2.fullnamefamil,\r\n   T3.DeliveredOrderCount,\r\n   T2.PicThumb,\r\n   SumNetPrice = ISNULL(T4.SumNetPrice,0),\r\n   SumSettleAmount = ISNULL(T5.SumNetPrice,0),\r\n   RemainedAmount = ISNULL(T4.SumNetPrice,0) - ISNULL(T5.SumNetPrice,0)\r\nFROM Res_Courier T1\r\nINNER JOIN TarafHV T2 ON T1.CorrespondentCode = T2.Code\r\nLEFT JOIN (\r\n   SELECT\r\n       C1.CorrespondentCode,\r\n       DeliveredOrderCount = COUNT(C1.InvoiceSerial)\r\n   FROM(\r\n       SELECT \r\n           CorrespondentCode,\r\n           InvoiceSerial = Rz.Factor_No\r\n       FROM Res_Courier_Transport C\r\n       INNER JOIN RizFactor Rz ON Rz.Code = C.InvoiceItemCode AND Rz.SalMali = {fiscalYear}\r\n       WHERE 1=1\r\n           {(date != null ? "AND CAST(C.RegDate as date) = "+date.GetSystemDateToSql() : "")}\r\n       GROUP By C.CorrespondentCode,Rz.Factor_No\r\n   ) C1\r\n   GROUP BY C1.CorrespondentCode\r\n) T3 ON T3.CorrespondentCode = T1.CorrespondentCode\r\nOUTER APPLY (\r\n   SELECT \r\n\t\tSumNetPrice = SUM(Rz_SumMablagh - Rz_Takhfif_Riz + Rz_maliyat + Rz_Avarez)\r\n   From Res_Courier_Transport F1 \r\n   LEFT JOIN Full_Factor_RizFactor F2 ON F2.Code = F1.InvoiceItemCode\r\n   WHERE F1.CorrespondentCode = T1.CorrespondentCode\r\n   AND F2.Fc_SalMali = {fiscalYear}\r\n) T4\r\nOUTER APPLY(\r\n\tSELECT \r\n       SumNetPrice = SUM(mablagh)\r\n   FROM(\r\n       SELECT \r\n\t\t    F2.Factor_No , \r\n           F2.SalMali,\r\n           F1.CorrespondentCode\r\n       FROM Res_Courier_Transport F1 \r\n       INNER JOIN RizFactor F2 ON F2.Code = F1.InvoiceItemCode\r\n       WHERE F1.CorrespondentCode = T1.CorrespondentCode\r\n       GROUP BY F2.Factor_No,F2.SalMali,F1.CorrespondentCode\r\n   ) C1\r\n   LEFT JOIN Sl_PayInfo F3 ON F3.CodeSanad = C1.Factor_No AND F3.SalMali = C1.SalMali\r\n   WHERE C1.CorrespondentCode = T1.CorrespondentCode\r\n   AND F3.SalMali = {fiscalYear}\r\n   AND F3.CodeNoeePardakht != 4\r\n) T5\r\nWHERE T1.IsActive = 1";
        return await GetAllAsync<CourierItemDto>(sql, filterCombo, pageNo:1, sort: "DeliveredOrderCount,[Name]");
    }
    /// <summary>
    /// Uses the same balance calculation as `GetItemsAsync`, but for a single courier and without
    /// checking `IsActive`.
    /// </summary>
    public async Task<decimal> GetRemainedAmountAsync(long courierCorrespondentCode, short fiscalYear)
    {
        var sql = $"SELECT\r\n   RemainedAmount = ISNULL(T4.SumNetPrice,0) - ISNULL(T5.SumNetPrice,0)\r\nFROM Res_Courier T1\r\nOUTER APPLY (\r\n   SELECT \r\n\t\tSumNetPrice = SUM(Rz_SumMablagh - Rz_Takhfif_Riz + Rz_maliyat + Rz_Avarez)\r\n   From Res_Courier_Transport F1 \r\n   LEFT JOIN Full_Factor_RizFactor F2 ON F2.Code = F1.InvoiceItemCode\r\n   WHERE F1.CorrespondentCode = T1.CorrespondentCode\r\n   AND F2.Fc_SalMali = {fiscalYear}\r\n) T4\r\nOUTER APPLY(\r\n\tSELECT \r\n       SumNetPrice = SUM(mablagh)\r\n   FROM(\r\n       SELECT \r\n\t\t    F2.Factor_No , \r\n           F2.SalMali,\r\n           F1.CorrespondentCode\r\n       FROM Res_Courier_Transport F1 \r\n       INNER JOIN RizFactor F2 ON F2.Code = F1.InvoiceItemCode\r\n       WHERE F1.CorrespondentCode = T1.CorrespondentCode\r\n       GROUP BY F2.Factor_No,F2.SalMali,F1.CorrespondentCode\r\n   ) C1\r\n   LEFT JOIN Sl_PayInfo F3 ON F3.CodeSanad = C1.Factor_No AND F3.SalMali = C1.SalMali\r\n   WHERE C1.CorrespondentCode = T1.CorrespondentCode\r\n   AND F3.CodeNoeePardakht != 4\r\n   AND F3.SalMali = {fiscalYear}\r\n) T5\r\nWHERE \r\n   T1.CorrespondentCode = {courierCorrespondentCode}";
        return await _connectionContext.ExecuteScalarAsync<decimal>(sql);
    }
    /// <summary>
    /// Builds the same detail query as `GetByCorrespondentCodeAsync`, but filtered by
    /// `Res_Courier.Code`. Passing null returns every courier.
    /// </summary>
    private string GetSql(short? code = null)
    {
        return "SELECT\r\n   T1.Code,\r\n   T1.CorrespondentCode,\r\n   Name = T2.fullnamefamil,\r\n   T1.PlateNumber,\r\n   T1.IsActive,\r\n   T1.MaxUnsettledAmount,\r\n   T1.Summary,\r\n   T1.VehicleType,\r\n   VehicleTypeName = CASE WHEN T1.VehicleType = 0 THEN N'موتور' ELSE N'ماشین' END,\r\n   T1.Share,\r\n   T1.ShareIsPercent\r\nFROM Res_Courier T1\r\nINNER JOIN TarafHV T2 ON T1.CorrespondentCode = T2.Code\r\nWHERE 1=1\r\n" +
            (code != null ? $"AND T1.Code={code}" : "");
    }
}
