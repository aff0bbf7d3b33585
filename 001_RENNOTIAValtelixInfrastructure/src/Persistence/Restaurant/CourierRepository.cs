using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.OrderingAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

public sealed class CourierRepository :
    GenericRepository,
    ICourierRepository
{
    private readonly ITokenHelper _tokenHelper;

    public CourierRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext)
    {
        this._tokenHelper = tokenHelper;
    }

    public async Task InsertAsync(Courier entity)
    {
        // A Code of zero or less makes the server assign MAX(Code)+1 (1 on an empty table; codes
        // 1, 2, 5 give 6). A positive Code is stored as given.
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

        await _connectionContext.ExecuteAsync(
            sql: sql,
            param: (new DynamicParameters(entity))
            .Output(entity, x => x.Code)
        );
    }

    public async Task InsertOrderingAsync(Courier_Transport entity)
    {
        var sql = @"INSERT INTO Res_Courier_Transport(CorrespondentCode,InvoiceItemCode,RegDate)
VALUES(@CorrespondentCode,@InvoiceItemCode,@RegDate)";

        await _connectionContext.ExecuteAsync(
           sql: sql,
           param: (new DynamicParameters(entity))
        );
    }

    /// <summary>
    /// Without a courier code, every assignment of this invoice item is removed. With one, only
    /// that courier's assignment is removed.
    /// </summary>
    public async Task DeleteOrderingAsync(long invoiceItemCode, long? courierCorrespondentCode = null)
    {
        var sql = $@"DELETE Res_Courier_Transport 
WHERE InvoiceItemCode = {invoiceItemCode}
{(courierCorrespondentCode.HasValue ? $"AND CorrespondentCode = {courierCorrespondentCode}" : "")}";

        await _connectionContext.ExecuteAsync(sql: sql);
    }

    public async Task UpdateAsync(Courier entity)
    {
        var sql = @"UPDATE Res_Courier
SET
   VehicleType = @VehicleType,
   PlateNumber = @PlateNumber,
   IsActive = @IsActive,
   Summary = @Summary,
   MaxUnsettledAmount = @MaxUnsettledAmount,
   Share = @Share,
   ShareIsPercent = @ShareIsPercent
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(
           sql: sql,
           param: (new DynamicParameters(entity))
        );
    }

    public async Task DeleteAsync(short code)
    {
        var sql = $@"DELETE Res_Courier WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql: sql);
    }

    public async Task<CourierDto?> GetAsync(short code)
    {
        var sql = GetSql(code);

        return await _connectionContext
            .QueryFirstOrDefaultAsync<CourierDto?>(sql: sql);
    }

    /// <summary>
    /// A correspondentCode of 0 drops the filter, so the first courier row the server returns comes
    /// back.
    /// </summary>
    public async Task<CourierDto?> GetByCorrespondentCodeAsync(long correspondentCode)
    {
        var sql = @"SELECT
   T1.Code,
   T1.CorrespondentCode,
   Name = T2.fullnamefamil,
   T1.PlateNumber,
   T1.IsActive,
   T1.MaxUnsettledAmount,
   T1.Summary,
   T1.VehicleType,
   VehicleTypeName = CASE WHEN T1.VehicleType = 0 THEN N'موتور' ELSE N'ماشین' END,
   T1.Share,
   T1.ShareIsPercent
FROM Res_Courier T1
INNER JOIN TarafHV T2 ON T1.CorrespondentCode = T2.Code
WHERE 1=1
" + (correspondentCode != 0 ? $"AND T1.CorrespondentCode={correspondentCode}" : "");

        return await _connectionContext
            .QueryFirstOrDefaultAsync<CourierDto?>(sql: sql);
    }

    public async Task<ResultSet<CourierDto>> GetAllAsync(
        string? filter = null,
        string? sort = null,
        int pageNo = -1)
    {
        var sqlContext = GetSql();

        return await GetAllAsync<CourierDto>(
            sqlContext,
            filter: filter,
            pageNo: pageNo,
            sort: sort
        );
    }

    public async Task<ResultSet<CourierItemDto>> GetItemsAsync(
       short fiscalYear,
       DateTime? date = null,
       string? search = null,
       string? selectedCode = null)
    {
        // Only active couriers are listed, always on page 1, ordered by DeliveredOrderCount and
        // then Name.
        var filter = GetFilterCombo(search, nameof(CourierItemDto.Code), nameof(CourierItemDto.Name));

        // T3 counts distinct invoices rather than lines, so three assigned lines of one invoice
        // count as 1. The date limits only this count and not the balances. T5 groups to one row
        // per invoice before joining payments, so a payment is not summed once per assigned line.
        // Payments with CodeNoeePardakht 4 are excluded. Example: 1,000 in T4 minus 600 in T5
        // gives a RemainedAmount of 400.
        var sqlContext =
$@"SELECT
   MaxUnsettledAmount= T1.MaxUnsettledAmount,       
   Code = T1.CorrespondentCode,
   Name = T2.fullnamefamil,
   T3.DeliveredOrderCount,
   T2.PicThumb,
   SumNetPrice = ISNULL(T4.SumNetPrice,0),
   SumSettleAmount = ISNULL(T5.SumNetPrice,0),
   RemainedAmount = ISNULL(T4.SumNetPrice,0) - ISNULL(T5.SumNetPrice,0)
FROM Res_Courier T1
INNER JOIN TarafHV T2 ON T1.CorrespondentCode = T2.Code
LEFT JOIN (
   SELECT
       C1.CorrespondentCode,
       DeliveredOrderCount = COUNT(C1.InvoiceSerial)
   FROM(
       SELECT 
           CorrespondentCode,
           InvoiceSerial = Rz.Factor_No
       FROM Res_Courier_Transport C
       INNER JOIN RizFactor Rz ON Rz.Code = C.InvoiceItemCode AND Rz.SalMali = {fiscalYear}
       WHERE 1=1
           {(date.HasValue ? "AND CAST(C.RegDate as date) = " + date.GetSystemDateToSql() : "")}
       GROUP By C.CorrespondentCode,Rz.Factor_No
   ) C1
   GROUP BY C1.CorrespondentCode
) T3 ON T3.CorrespondentCode = T1.CorrespondentCode
OUTER APPLY (
   SELECT 
		SumNetPrice = SUM(Rz_SumMablagh - Rz_Takhfif_Riz + Rz_maliyat + Rz_Avarez) - Max(F2.roundAmount)
   From Res_Courier_Transport F1 
   LEFT JOIN Full_Factor_RizFactor F2 ON F2.Code = F1.InvoiceItemCode
   WHERE F1.CorrespondentCode = T1.CorrespondentCode
   AND F2.Fc_SalMali = {fiscalYear}
) T4
OUTER APPLY(
	SELECT 
       SumNetPrice = SUM(mablagh)
   FROM(
       SELECT 
		    F2.Factor_No , 
           F2.SalMali,
           F1.CorrespondentCode
       FROM Res_Courier_Transport F1 
       INNER JOIN RizFactor F2 ON F2.Code = F1.InvoiceItemCode
       WHERE F1.CorrespondentCode = T1.CorrespondentCode
       GROUP BY F2.Factor_No,F2.SalMali,F1.CorrespondentCode
   ) C1
   LEFT JOIN Sl_PayInfo F3 ON F3.CodeSanad = C1.Factor_No AND F3.SalMali = C1.SalMali
   WHERE C1.CorrespondentCode = T1.CorrespondentCode
   AND F3.SalMali = {fiscalYear}
   AND F3.CodeNoeePardakht != 4
) T5
WHERE T1.IsActive = 1";

        return await GetAllAsync<CourierItemDto>(
            sql: sqlContext,
            filter: filter,
            pageNo: 1,
            sort: $"{nameof(CourierItemDto.DeliveredOrderCount)},[{nameof(CourierItemDto.Name)}]"
        );
    }

    public async Task<ResultSet<CourierTransportDto>> GetAllTransportsAsync(
        long courierCorrespondentCode,
        bool? isSettle,
        DateTime? fromDate,
        DateTime? toDate,
        string? fromHour,
        string? toHour,
        string? filter = null,
        string? sort = null,
        int pageNo = -1)
    {
        // NetPrice in T covers all lines of the invoice, not only the assigned ones. The GROUP BY
        // collapses several assigned lines of one invoice into one row, with DeliveryDate as their
        // latest RegDate. isSettle true keeps invoices whose remainder is 0 or less, false keeps
        // those above 0, and null keeps all. Example: 1,000 net − 700 paid − 50 round = 250
        // remaining.
        var sqlContext =
$@"SELECT DISTINCT
   T.DeliveryAddress,
   NetPrice=T.NetPrice-ISNULL(Fc.RoundAmount,0),
   T.InvoiceSerial,
   T.InvoiceFiscalYear,
   T.CorrespondentCode,
   T.CorrespondentTitle,
   T.Date,
   T.Time,
   DeliveryDate = MAX(C.RegDate),
   OrderingNumber = Fc.CodeAtf,
   OrderingCode = Od.Code,
   RemainedAmount = T.NetPrice - ISNULL(Sl.NetPrice,0)-ISNULL(Fc.RoundAmount,0),
   RoundAmount=ISNULL(Fc.RoundAmount,0),
   Od.DeliveryLat,
   Od.DeliveryLng,
   CorrespondentTel = Fc.EtcTel,
   CourierShareAmount = DeliveryCourierShareAmount,
   FiscalYear=Fc.SalMali
FROM Res_Courier_Transport C
INNER JOIN RizFactor F ON C.InvoiceItemCode = F.Code
INNER JOIN Factor Fc ON F.Factor_No = Fc.Code AND F.SalMali = Fc.SalMali
INNER JOIN Res_Ordering Od ON Od.InvoiceSerial = Fc.Code AND Od.InvoiceFiscalYear = Fc.SalMali
INNER JOIN (
   SELECT 
       DeliveryAddress = FC_AddressTahvilKala,
       NetPrice = SUM(Rz_SumMablagh - Rz_Takhfif_Riz + Rz_maliyat + Rz_Avarez),
       InvoiceSerial = RZ_Factor_No,
       InvoiceFiscalYear = Rz_SalMali,
       CorrespondentCode = FC_Code_Tarafh,
       CorrespondentTitle = TH_FullNameFamil + CASE WHEN Fc_CustomerDesc <> TH_FullNameFamil THEN ' - ' + Fc_CustomerDesc ELSE '' END,
       Date = Fc_DateM,
       Time = Fc_InsertTime
   FROM Full_Factor_RizFactor
   GROUP BY RZ_Factor_No,Rz_SalMali,FC_AddressTahvilKala,FC_Code_Tarafh,Fc_DateM,Fc_InsertTime,Fc_CustomerDesc,TH_FullNameFamil
) T ON F.Factor_No = T.InvoiceSerial AND F.SalMali = T.InvoiceFiscalYear
LEFT JOIN (
	SELECT 
		NetPrice = SUM(mablagh),
		InvoiceSerial = CodeSanad,
		InvoiceFiscalYear = SalMali
	FROM Sl_PayInfo
   WHERE CodeNoeePardakht != 4
	GROUP By CodeSanad,SalMali
) Sl ON F.Factor_No = Sl.InvoiceSerial AND F.SalMali = Sl.InvoiceFiscalYear
WHERE C.CorrespondentCode = {courierCorrespondentCode}
{(isSettle.HasValue && isSettle.Value ? "AND T.NetPrice - ISNULL(Sl.NetPrice,0) - ISNULL(Fc.RoundAmount,0) <= 0" : "")}
{(isSettle.HasValue && !isSettle.Value ? "AND T.NetPrice - ISNULL(Sl.NetPrice,0) - ISNULL(Fc.RoundAmount,0) > 0" : "")}
{(fromDate.HasValue ? $"AND CAST(Fc.DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}
{(toDate.HasValue ? $"AND CAST(Fc.DateM as date) <= " + toDate.GetSystemDateToSql() : "")}
{(fromHour != null ? $"AND CAST(Fc.DateM as time) >= '" + fromHour.Replace("'", "''") + "'" : "")}
{(toHour != null ? $"AND CAST(Fc.DateM as time) <= '" + toHour.Replace("'", "''") + "'" : "")}
GROUP BY T.DeliveryAddress,T.NetPrice,T.InvoiceSerial,T.InvoiceFiscalYear,T.CorrespondentCode,T.CorrespondentTitle,
T.Date,T.Time,Fc.CodeAtf,Sl.NetPrice,Od.Code,Od.DeliveryLat,Od.DeliveryLng,
Fc.EtcTel,DeliveryCourierShareAmount,Fc.RoundAmount,Fc.SalMali";

        return await GetAllAsync<CourierTransportDto>(
            sql: sqlContext,
            filter: filter,
            pageNo: pageNo,
            sort: sort
        );
    }

    /// <summary>
    /// This is the same balance as in GetItemsAsync but without the roundAmount deduction or the
    /// IsActive check. When no courier row matches, the null scalar comes back as 0.
    /// </summary>
    public async Task<decimal> GetRemainedAmountAsync(long courierCorrespondentCode, short fiscalYear)
    {
        var sqlContext =
$@"SELECT
   RemainedAmount = ISNULL(T4.SumNetPrice,0) - ISNULL(T5.SumNetPrice,0)
FROM Res_Courier T1
OUTER APPLY (
   SELECT 
		SumNetPrice = SUM(Rz_SumMablagh - Rz_Takhfif_Riz + Rz_maliyat + Rz_Avarez)
   From Res_Courier_Transport F1 
   LEFT JOIN Full_Factor_RizFactor F2 ON F2.Code = F1.InvoiceItemCode
   WHERE F1.CorrespondentCode = T1.CorrespondentCode
   AND F2.Fc_SalMali = {fiscalYear}
) T4
OUTER APPLY(
	SELECT 
       SumNetPrice = SUM(mablagh)
   FROM(
       SELECT 
		    F2.Factor_No , 
           F2.SalMali,
           F1.CorrespondentCode
       FROM Res_Courier_Transport F1 
       INNER JOIN RizFactor F2 ON F2.Code = F1.InvoiceItemCode
       WHERE F1.CorrespondentCode = T1.CorrespondentCode
       GROUP BY F2.Factor_No,F2.SalMali,F1.CorrespondentCode
   ) C1
   LEFT JOIN Sl_PayInfo F3 ON F3.CodeSanad = C1.Factor_No AND F3.SalMali = C1.SalMali
   WHERE C1.CorrespondentCode = T1.CorrespondentCode
   AND F3.CodeNoeePardakht != 4
   AND F3.SalMali = {fiscalYear}
) T5
WHERE 
   T1.CorrespondentCode = {courierCorrespondentCode}";

        return await _connectionContext
            .ExecuteScalarAsync<decimal>(sql: sqlContext);
    }

    /// <summary>
    /// True as soon as any line of the invoice is assigned, even if others are not.
    /// </summary>
    public async Task<bool> IsAssignOrderingAsync(long invoiceSerial, short fiscalyear)
    {
        var sql = $@"SELECT count(*)
FROM Res_Courier_Transport T1
INNER JOIN RizFactor T2 ON T1.InvoiceItemCode = T2.Code
WHERE T2.Factor_No = {invoiceSerial}
	AND T2.SalMali = {fiscalyear}";

        return (await _connectionContext
            .ExecuteScalarAsync<int>(sql: sql)) > 0;
    }

    #region Helper Functions

    private string GetSql(short? code = null)
    {
        return @"SELECT
   T1.Code,
   T1.CorrespondentCode,
   Name = T2.fullnamefamil,
   T1.PlateNumber,
   T1.IsActive,
   T1.MaxUnsettledAmount,
   T1.Summary,
   T1.VehicleType,
   VehicleTypeName = CASE WHEN T1.VehicleType = 0 THEN N'موتور' ELSE N'ماشین' END,
   T1.Share,
   T1.ShareIsPercent
FROM Res_Courier T1
INNER JOIN TarafHV T2 ON T1.CorrespondentCode = T2.Code
WHERE 1=1
" + (code != null ? $"AND T1.Code={code}" : "");
    }

    #endregion
    /// <summary>
    /// دریافت سفارش‌هایی که هنوز همه RizFactorهای آن‌ها
    /// توسط پیک ثبت نشده‌اند
    /// (قابل انتخاب در انتظام پیک‌ها)
    /// </summary>
    public async Task<List<long>> GetUnassignedOrdersAsync(DateTime? startDate = null, DateTime? endDate = null)
    {
        // An invoice is kept while it has more lines than matched assignments, because COUNT skips
        // the NULLs of unmatched lines. Example: 4 lines with 3 assigned gives 4 > 3, so it is
        // kept. Only Type 3 orders with Gatee = 1 and IsEbtal = 0 are considered. The date bounds
        // are inclusive, and a null bound is open.
        var sql = @"           SELECT 
               f.Code
           FROM Res_Ordering od
           INNER JOIN Factor f
                  ON f.SalMali = od.InvoiceFiscalYear
                 AND f.Code = od.InvoiceSerial
           INNER JOIN RizFactor rf
                  ON rf.Factor_No = f.Code
                 AND rf.SalMali = f.SalMali
           LEFT JOIN Res_Courier_Transport ct
                  ON ct.InvoiceItemCode = rf.Code                             
          WHERE od.[Type] = 3 AND f.SalMali=@InvoiceFiscalYear
          AND (@FromDate IS NULL OR od.RegDate >= @FromDate)
          AND (@ToDate IS NULL OR od.RegDate <= @ToDate)  
          AND f.Gatee=1 and f.IsEbtal=0
          GROUP BY f.Code, f.SalMali, f.DateF, od.Code
          HAVING COUNT(rf.Code) > COUNT(ct.InvoiceItemCode);";

        return [.. (await _connectionContext
            .QueryAsync<long>(sql, new
            {
                FromDate = startDate,
                ToDate = endDate,
                InvoiceFiscalYear = ((LoginInfoModel)_tokenHelper.LoginInfo).CurrentYear.ToShort()
            }))];
    }

    /// <summary>
    /// True once the courier has any assignment, in any fiscal year.
    /// </summary>
    public async Task<bool> HasAnyAssignedOrder(long correspondentCode)
    {
        var sql = $@"SELECT COUNT(*)
FROM Res_Courier_Transport 
WHERE CorrespondentCode = {correspondentCode}";

        return (await _connectionContext
             .ExecuteScalarAsync<int>(sql: sql)) > 0;
    }

}
