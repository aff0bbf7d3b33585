/*
 * Persists courier assignments and reads courier and delivery data. InsertOrderingAsync records
 * that a courier carries one invoice item. The query methods then join those rows with invoice,
 * invoice-item, ordering and payment tables to list transports, test assignment and find orders
 * with unassigned items. Paged listings hand their SQL text to the inherited GetAllAsync together
 * with filter, sort and pageNo. The fiscal year for unassigned orders comes from the token
 * helper's login info.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

public sealed partial class CourierRepository :
    GenericRepository,
    ICourierRepository
{
    /// <summary>
    /// Used only to read the current fiscal year from the login info.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;

    public CourierRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext)
    {
        this._tokenHelper = tokenHelper;
    }

    #region Ordering
    /// <summary>
    /// Writes one Res_Courier_Transport row linking a courier (CorrespondentCode) to a single
    /// invoice item. DynamicParameters built from entity supplies the three @ values from its
    /// properties.
    /// </summary>
    public async Task InsertOrderingAsync(Courier_Transport entity)
    {
        var sql = @"INSERT INTO Res_Courier_Transport(CorrespondentCode,InvoiceItemCode,RegDate)
VALUES(@CorrespondentCode,@InvoiceItemCode,@RegDate)";

        await _connectionContext.ExecuteAsync(
           sql: sql,
           param: (new DynamicParameters(entity))
        );
    }

    public async Task<CourierDto?> GetAsync(short code)
    {
        var sql = GetSql(code);

        // Returns null when the query yields no row.
        return await _connectionContext
            .QueryFirstOrDefaultAsync<CourierDto?>(sql: sql);
    }

    public async Task<ResultSet<CourierDto>> GetAllAsync(
        string? filter = null,
        string? sort = null,
        int pageNo = -1)
    {
        var sqlContext = GetSql();

        // pageNo defaults to -1 and is passed unchanged to the base method, along with filter and
        // sort.
        return await GetAllAsync<CourierDto>(
            sqlContext,
            filter: filter,
            pageNo: pageNo,
            sort: sort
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
        // Subquery T sums each invoice's lines (amount minus line discount plus tax and levy). Sl
        // sums payments per invoice, skipping rows with CodeNoeePardakht 4. The remaining amount
        // is T.NetPrice minus payments minus rounding; for example 1000 − 700 − 50 = 250, which
        // counts as unsettled. isSettle true keeps remainders ≤ 0, false keeps those > 0, and null
        // adds neither. Date bounds compare the date part of Fc.DateM and hour bounds its time
        // part, with quotes doubled in hour strings. DeliveryDate is the latest RegDate among
        // matching transport rows.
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

        // Paging, filtering and sorting are applied by the inherited GetAllAsync on top of this
        // query.
        return await GetAllAsync<CourierTransportDto>(
            sqlCommand: sqlContext,
            filter: filter,
            pageNo: pageNo,
            sort: sort
        );
    }

    public async Task<bool> IsAssignOrderingAsync(long invoiceSerial, short fiscalyear)
    {
        // Counts transport rows for any item of the invoice, so the result is true even when only
        // some items are assigned.
        var sql = $@"SELECT count(*)
FROM Res_Courier_Transport T1
INNER JOIN RizFactor T2 ON T1.InvoiceItemCode = T2.Code
WHERE T2.Factor_No = {invoiceSerial}
	AND T2.SalMali = {fiscalyear}";

        return (await _connectionContext
            .ExecuteScalarAsync<int>(sql: sql)) > 0;
    }

    #endregion
    /// <summary>
    /// دریافت سفارش‌هایی که هنوز همه RizFactorهای آن‌ها
    /// توسط پیک ثبت نشده‌اند
    /// (قابل انتخاب در انتظام پیک‌ها)
    /// </summary>
    public async Task<List<long>> GetUnassignedOrdersAsync(DateTime? startDate = null, DateTime? endDate = null)
    {
        // The LEFT JOIN leaves ct null for items with no transport row, and COUNT skips nulls. An
        // invoice with 3 items and 2 assigned gives 3 > 2 and is returned. Only Type 3 orders in
        // the current fiscal year are considered. Null dates disable their inclusive bounds on
        // od.RegDate.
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

        // CurrentYear is converted with ToShort to match SalMali, and the spread copies the
        // invoice codes into a List.
        return [.. (await _connectionContext
            .QueryAsync<long>(sql, new
            {
                FromDate = startDate,
                ToDate = endDate,
                InvoiceFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort()
            }))];
    }

    public async Task<bool> HasAnyAssignedOrder(long correspondentCode)
    {
        // True when the courier has at least one transport row, settled or not.
        var sql = $@"SELECT COUNT(*)
FROM Res_Courier_Transport 
WHERE CorrespondentCode = {correspondentCode}";

        return (await _connectionContext
             .ExecuteScalarAsync<int>(sql: sql)) > 0;
    }

}
