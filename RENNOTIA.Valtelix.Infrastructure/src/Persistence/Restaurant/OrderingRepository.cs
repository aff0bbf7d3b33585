/*
 * Stores restaurant orders in the Res_Ordering table and reads them back joined to their invoice
 * (Factor), the pricing view V_An_SanadPrice, Sl_payInfo payment rows, auto-print logs and courier
 * transports. Writes and single-row reads go through _connectionContext with Dapper, and most of
 * them place keys and values straight into the SQL text. Each list method builds one SQL string,
 * adds optional WHERE fragments, and passes it with filter, sort and page number to the generic
 * GetAllAsync. InsertAsync writes the order's code back into the entity, and
 * UpdateInvoiceSerialAsync sets the serial and fiscal-year pair that most readers join on.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Base;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Utils;
using KeyValueDto = RENNOTIA.Valtelix.Application.DTOs.Base.KeyValueDto;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant
{
    /// <summary>
    /// The connection context goes to GenericRepository, which supplies the _connectionContext
    /// field and the paged GetAllAsync and InsertGeneralLogAsync helpers used below. The token
    /// helper is kept separately, because only the pending-delivery query and the log writer need
    /// the login details.
    /// </summary>
    internal sealed class OrderingRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : GenericRepository(connectionContext), IOrderingRepository
    {
        /// <summary>
        /// This is assigned once from the constructor argument. GetPendingOrdersForDelivery reads
        /// its CurrentYear to pick the fiscal year, and InsertLogAsync reads its UserCode to tag
        /// the log entry.
        /// </summary>
        ITokenHelper _tokenHelper = tokenHelper;
        public async Task InsertAsync(Ordering entity)
        {
            // When Code is 0 or less, the next code is taken as MAX(Code)+1 inside the same batch.
            // The output parameter then writes that value back into entity.Code. Two inserts
            // running at the same time can read the same MAX.
            string sql = $"""
               {(entity.Code <= 0 ? $" SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Res_Ordering ) " : "")}
               INSERT INTO Res_Ordering(
                  Code,
                  Type,
                  TableCode,
                  GuestCount,
                  RegDate,
                  StartDate,
                  EndDate,
                  IsReserve,
                  ReserveCeremonyType,
                  InvoiceSerial,
                  InvoiceFiscalYear,
                  DeliveryDateTime,
                  DeliveryType,
                  TakeAwayType,
                  Summary,
                  TipAmount,
                  DeliveryLat,
                  DeliveryLng,
                  DeliveryCourierShareAmount,
                  DeliveryZoneCode,
                  Pager,
                  BaseCode)
               VALUES(
                  @Code,
                  @Type,
                  @TableCode,
                  @GuestCount,
                  @RegDate,
                  @StartDate,
                  @EndDate,
                  @IsReserve,
                  @ReserveCeremonyType,
                  @InvoiceSerial,
                  @InvoiceFiscalYear,
                  @DeliveryDateTime,
                  @DeliveryType,
                  @TakeAwayType,
                  @Summary,
                  @TipAmount,
                  @DeliveryLat,
                  @DeliveryLng,
                  @DeliveryCourierShareAmount,
                  @DeliveryZoneCode,
                  @Pager,
                  @BaseCode)
               """;

            // Output copies @Code back into entity.Code after execution, so callers can read a
            // code that was generated.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

        }
        public async Task UpdateAsync(Ordering entity)
        {
            // Every listed column takes the entity's value as it stands, and a null property
            // clears its column. A caller that wants to change one field must load the full
            // current row first. Otherwise the other delivery, reservation and timing fields are
            // overwritten with whatever the entity holds.
            string sql = @"UPDATE Res_Ordering 
SET
   TableCode = @TableCode,
   GuestCount = @GuestCount,
   DeliveryDateTime = @DeliveryDateTime,
   DeliveryType = @DeliveryType,
   Summary = @Summary,
   DeliveryLat = @DeliveryLat,
   DeliveryLng = @DeliveryLng,
   DeliveryCourierShareAmount = @DeliveryCourierShareAmount,
   DeliveryZoneCode = @DeliveryZoneCode,
   Pager = @Pager,
   ReserveCeremonyType = @ReserveCeremonyType,
   StartDate = @StartDate,
   EndDate = @EndDate,
   Type=@Type,
   TakeAwayType=@TakeAwayType
WHERE Code = @Code";

            // UpdateAsync does not touch RegDate, IsReserve, the invoice link, TipAmount or
            // BaseCode. Those columns change only through their own methods or on insert.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

        }
        /// <summary>
        /// The invoice is identified by the serial and fiscal-year pair, because serials repeat
        /// across years. Rows that already had an EndDate are stamped again with the new time. Once
        /// EndDate is set, GetTableOrderingCount and GetTableStatusAsync stop counting the order,
        /// and the hall list's isServing=true filter leaves it out.
        /// </summary>
        public async Task UpdateEndDateAsync(long invoiceSerial, short invoiceFiscalYear)
        {
            // Closes every order linked to the invoice, using the database server's clock.
            string sql = $"UPDATE Res_Ordering SET EndDate = GETDATE() WHERE InvoiceSerial = {invoiceSerial} AND InvoiceFiscalYear = {invoiceFiscalYear}";

            await _connectionContext.ExecuteAsync(sql);
        }
        /// <summary>
        /// Latitude and longitude go in as parameters, so a null value stores NULL and clears that
        /// coordinate. Only the order code is placed into the text. If no row has that code, the
        /// statement changes nothing.
        /// </summary>
        public async Task UpdateLocationAsync(long code, float? lat, float? lng)
        {

            string sql = $"UPDATE Res_Ordering SET DeliveryLat = @Lat , DeliveryLng = @Lng WHERE Code = {code}";

            // The anonymous object's property names Lat and Lng must match the @Lat and @Lng
            // placeholders, because Dapper binds the parameters by name.
            await _connectionContext.ExecuteAsync(sql, new { Lat = lat, Lng = lng });
        }
        /// <summary>
        /// Moves an order to another table by rewriting TableCode alone. The table occupancy
        /// readers filter on TableCode, so the open order's guests and its count move to the new
        /// table straight away. The old table frees up as soon as this statement runs.
        /// </summary>
        public async Task UpdateTableAsync(long code, short tableCode)
        {

            string sql = $"UPDATE Res_Ordering SET TableCode = {tableCode} WHERE Code = {code}";

            await _connectionContext.ExecuteAsync(sql);
        }
        /// <summary>
        /// Updates every order linked to the invoice. The decimal is written into the SQL text with
        /// the current culture's formatting.
        /// </summary>
        public async Task UpdateTipAsync(long invoiceSerial, short invoiceFiscalYear, decimal tipAmount)
        {
            // The tip is stored on the order row. GetInvoiceAsync later reads it back as
            // TipAmount, with NULL shown as 0.
            string sql = $"UPDATE Res_Ordering SET TipAmount = {tipAmount} WHERE InvoiceSerial = {invoiceSerial} AND InvoiceFiscalYear = {invoiceFiscalYear}";

            await _connectionContext.ExecuteAsync(sql);
        }
        /// <summary>
        /// Links an order to its invoice. Until this runs, the hall and delivery lists, GetAsync,
        /// GetByInvoiceSerialAsync and the table counters skip the order, because they INNER JOIN
        /// Factor. The takeaway and reservation lists LEFT JOIN Factor and do show it. Calling this
        /// again moves the order to another invoice.
        /// </summary>
        public async Task UpdateInvoiceSerialAsync(long invoiceSerial, short invoiceFiscalYear, long code)
        {
            string sql = $@"UPDATE Res_Ordering 
SET 
   InvoiceSerial = {invoiceSerial},
   InvoiceFiscalYear = {invoiceFiscalYear}
WHERE Code = {code}";

            await _connectionContext.ExecuteAsync(sql);
        }
        /// <summary>
        /// Removes only the row with this code. Other orders whose BaseCode holds it keep that
        /// value. In the lists their Od2 join then finds no row, so their PrePaymentAmount falls to
        /// 0. A reservation listed by GetAllReserveAsync also loses its IsDone mark when the order
        /// that pointed to it is deleted.
        /// </summary>
        public async Task DeleteAsync(long code)
        {
            string sql = $"DELETE Res_Ordering WHERE Code = {code}";

            await _connectionContext.ExecuteAsync(sql);
        }
        /// <summary>
        /// This is the paged list of dine-in (Type 1) orders. Service, shipping and tip amounts are
        /// read from invoice lines whose product codes come from the SefarooService key/value
        /// settings. When a setting is missing, its code becomes 0 and that amount shows as 0
        /// unless a product with code 0 exists.
        /// </summary>
        public async Task<ResultSet<HallOrderingDto>> GetAllHallAsync(bool? isServing, short? hallCode, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isSettle, bool? isCanceled, bool? isReserve, string filter, string sort, int pageNo)
        {
            // The same variable first holds the settings query and is then reassigned to the list
            // query, once the three product codes are known.
            string businessQuery = "";
            // The section name is the text of the member name itself. It is matched against the
            // Tozihat column of KeyValue, so renaming that member changes which rows are read.
            string configCode = nameof(KeyValueModel.SefarooService);
            businessQuery = @"SELECT [Key] = Key_
      ,Value = Value_
      ,Description = Tozihat
 FROM KeyValue
WHERE Tozihat = @Section ";

            // Reads every KeyValue row of the section. Each row's Value is the JSON text that is
            // parsed below.
            var keyValues = await _connectionContext.QueryAsync<KeyValueDto>(businessQuery, new { Section = configCode });
            var setting = new List<InvoiceChargeSettingDto>();
            foreach (KeyValueDto item in keyValues)
            {
                // Every row in this section must hold JSON for InvoiceChargeSettingDto. Text that
                // does not parse throws and fails the whole list.
                setting.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(item.Value));
            }
            // SingleOrDefault throws if two settings share the same Key.
            long sefarooService = setting.SingleOrDefault(x => x.Key == "ServiceFee")?.ProductCode ?? 0;
            // This is the shipping product code, used by the T apply block below. If two settings
            // name the same product code, the same invoice line feeds both of the amounts that use
            // it.
            long shippingProduct = setting.SingleOrDefault(x => x.Key == "ShippingCostService")?.ProductCode ?? 0;
            // This is the tip product code, used by the D apply block. As with the other two
            // codes, it is placed into the SQL as a number.
            long tipProductCode = setting.SingleOrDefault(x => x.Key == "TipCostService")?.ProductCode ?? 0;

            // When fromDate is null, the ?. operator yields null, and the lower date bound is left
            // out of the WHERE clause. The hour is passed on unchanged, even when it is empty.
            string? fromDateTime = fromDate?.ConcatDateAndTime(fromHour);
            // An empty end hour becomes 23:59, so a date-only upper bound covers the whole day.
            string? toDateTime = toDate?.ConcatDateAndTime(toHour == null || toHour == "" ? "23:59" : toHour);

            // SumPrice leaves out the service line. RemainedAmount is the invoice total minus
            // settled payments, minus the prepayment on the base order (Od2, the reservation) and
            // minus rounding. For example, a total of 1000 with 600 settled, 200 prepaid and a
            // rounding of 50 leaves 150. Payment rows with CodeNoeePardakht 4 are excluded from
            // both the settled and the prepaid sums.
            businessQuery = $"""
            SELECT            
               Code = Od.Code,
               FiscalYear=F.SalMali,
               Number = F.CodeAtf,
               Od.TableCode,
               TableName = Tb.Name,
               Od.GuestCount,
               HallCode = Hl.Code,
               HallName = Hl.Name,
               Od.StartDate,
               F.InsertTime AS RegTime,
               Od.EndDate,
               InvoiceSerial = Od.InvoiceSerial,
               od.RegDate,
               CorrespondentTitle = Th.FullNameFamil  + 
                   CASE 
                       WHEN F.CustomerDesc <> Th.FullNameFamil THEN ' - ' + F.CustomerDesc 
                       ELSE '' 
                   END,
               CorrespondentCode=F.Code_TarafH,    
               SumPrice = Fc.SumMablagh - ISNULL(H.NetPrice,0),
               Discount = Fc.SumTakhfifRiz,
               Tax = Fc.SumMaliyatRiz,
               Toll = Fc.SumAvarezRiz,
               PrePaymentAmount = ISNULL(Pr.SettleAmount,0),
               Ts.SettleAmount,
               Ts.SettleDateTime,
               RemainedAmount = Fc.TotalPrice - ISNULL(Ts.SettleAmount,0) - ISNULL(Pr.SettleAmount,0)-ISNULL(F.RoundAmount,0),
               RoundAmount=ISNULL(F.RoundAmount,0),
               NetPrice = Fc.TotalPrice-ISNULL(F.RoundAmount,0),
               TipAmount=ISNULL(D.NetPrice,0),
               ShippingCostAmount=ISNULL(T.NetPrice,0),
               ServiceAmount = ISNULL(H.NetPrice,0),
               IssuerUserName = Us.UserName,
               IsConfirmed = F.Gatee,
               IsCanceled = F.IsEbtal,
               IsReserve = ISNULL(Od.IsReserve,0),
               StorePrintCount = ISNULL(S.ResendCount,0),
               CashDeskPrintCount = ISNULL(C.ResendCount,0),
               IsEdit = CASE 
                WHEN F.Date_Edit IS NULL THEN 0
                ELSE 1
               END,
               TotalSeconds = CASE 
                WHEN Od.StartDate IS NULL THEN CAST(0 AS BIGINT)
                ELSE CAST(DATEDIFF(SECOND, Od.StartDate, ISNULL(Od.EndDate, GETDATE())) AS BIGINT)
               END
            FROM Res_Ordering Od
            INNER JOIN Factor F ON F.SalMali = Od.InvoiceFiscalYear AND F.Code = Od.InvoiceSerial
            LEFT JOIN Res_Ordering Od2 ON Od2.Code = Od.BaseCode 
            LEFT JOIN TarafHV Th ON Th.Code = F.Code_Tarafh
            LEFT JOIN LUsers Us ON us.UserCode = F.CodeUserInsert    
            LEFT JOIN Res_Hall_Table Tb ON Tb.Code = Od.TableCode
            LEFT JOIN Res_Hall Hl ON Hl.Code = Tb.HallCode
            LEFT JOIN V_An_SanadPrice Fc ON Fc.FC_Code = Od.InvoiceSerial AND Fc.SalMali = Od.InvoiceFiscalYear
            LEFT JOIN (
               SELECT
                   SettleAmount = SUM(Mablagh),
                   InvoiceSerial = CodeSanad,
                   FiscalYear = SalMali,
                   SettleDateTime = MAX(RegDateM)
               FROM Sl_payInfo
               WHERE CodeNoeePardakht != 4
               GROUP By CodeSanad,SalMali
            ) Ts ON Ts.InvoiceSerial = Od.InvoiceSerial AND Ts.FiscalYear = Od.InvoiceFiscalYear
            LEFT JOIN (
               SELECT
                   SettleAmount = SUM(Mablagh),
                   InvoiceSerial = CodeSanad,
                   FiscalYear = SalMali
               FROM Sl_payInfo
               WHERE CodeNoeePardakht != 4
               GROUP By CodeSanad,SalMali
            ) Pr ON Pr.InvoiceSerial = Od2.InvoiceSerial AND Pr.FiscalYear = Od2.InvoiceFiscalYear
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz
               INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={sefarooService}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) H
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz
               INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={shippingProduct}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) T
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz
               INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={tipProductCode}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) D
            OUTER APPLY(
               SELECT TOP 1 
                   ResendCount = (ResendCount + 1)
               FROM Gn_AutoPrintReports T1
               INNER JOIN Gn_AutoPrint T2 ON T1.CodeAutoPrint = T2.Code
               WHERE T2.PrintType = 2 AND IdFactor = Fc.FC_Code AND CodeYear = Fc.SalMali
               ORDER BY T1.Code DESC
            ) S
            OUTER APPLY(
               SELECT TOP 1 
                   ResendCount = (ResendCount + 1)
               FROM Gn_AutoPrintReports T1
               INNER JOIN Gn_AutoPrint T2 ON T1.CodeAutoPrint = T2.Code
               WHERE T2.PrintType = 1 AND IdFactor = Fc.FC_Code AND CodeYear = Fc.SalMali
               ORDER BY T1.Code DESC
            ) C
            WHERE 1=1
               AND Od.Type = 1
               {(isServing is not null ? (isServing.Value ? "AND Od.EndDate is null" : "AND Od.EndDate is not null") : "")}
               {(hallCode is not null ? $"AND Hl.Code={hallCode}" : "")}
               {(!string.IsNullOrEmpty(fromDateTime) ? "AND F.DateM >= '" + fromDateTime.Replace("'", "''") + "'" : "")}
               {(!string.IsNullOrEmpty(toDateTime) ? "AND F.DateM <= '" + toDateTime.Replace("'", "''") + "'" : "")}
               {(isSettle != null && isSettle.Value ? "AND Fc.TotalPrice <= ISNULL(Ts.SettleAmount,0)" : "")}
               {(isSettle != null && !isSettle.Value ? "AND Fc.TotalPrice > ISNULL(Ts.SettleAmount,0)" : "")}
               {(isCanceled != null && isCanceled.Value ? "AND F.IsEbtal = 1 " : "")}
               {(isCanceled != null && !isCanceled.Value ? "AND F.IsEbtal = 0 " : "")}
               {(isReserve != null && isReserve.Value ? "AND ISNULL(Od.IsReserve,0) = 1" : "")}
               {(isReserve != null && !isReserve.Value ? "AND  ISNULL(Od.IsReserve,0) = 0" : "")}
            """;
            // The assembled query goes to the paged GetAllAsync, which applies the free-text
            // filter, the sort and the page number. isServing=true keeps the orders with no
            // EndDate. The settle filters compare the invoice total with that invoice's own
            // payments only, so a prepayment on the base order does not count toward them. For
            // example, a total of 1000 with 800 paid here and 200 prepaid gives a RemainedAmount
            // of 0, yet the row still counts as unsettled. TotalSeconds measures an open order up
            // to the server's current time.
            return await GetAllAsync<HallOrderingDto>(businessQuery, filter, pageNo, sort, null);
        }
        /// <summary>
        /// This is the paged delivery list. A row counts as delivery when its Type is 3, when it
        /// has a delivery time, or when the invoice's SaleModelCode is 1. The date filter compares
        /// the order's RegDate day, while the from/to range filters the invoice's DateM.
        /// </summary>
        public async Task<ResultSet<DeliveryOrderingDto>> GetAllDeliveryAsync(DateTime? date, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isSettle, bool? isCanceled, bool? isReserve, string filter, string sort, int pageNo)
            => await GetAllDeliveryAsync(date, fromDate, fromHour, toDate, toHour, isSettle, isCanceled, isReserve, null, filter, sort, pageNo);

        /// <summary>
        /// The same list limited to the customers of one delivery zone; a null zoneCode lists every
        /// zone.
        /// </summary>
        public async Task<ResultSet<DeliveryOrderingDto>> GetAllDeliveryAsync(DateTime? date, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isSettle, bool? isCanceled, bool? isReserve, int? zoneCode, string filter, string sort, int pageNo)
        {
            // As in the hall list, this variable holds the settings query first and the list query
            // afterwards.
            string businessQuery = "";
            string configCode = nameof(KeyValueModel.SefarooService);

            businessQuery = @"SELECT [Key] = Key_
      ,Value = Value_
      ,Description = Tozihat
 FROM KeyValue
WHERE Tozihat = @Section ";

            // The date range is worked out before the settings are read here. Neither step depends
            // on the other, so the order makes no difference to the result.
            string? fromDateTime = fromDate?.ConcatDateAndTime(fromHour);
            string? toDateTime = toDate?.ConcatDateAndTime(toHour == null || toHour == "" ? "23:59" : toHour);

            // The setting rows are loaded the same way as for the hall list, by the section name
            // passed as @Section.
            var keyValues = await _connectionContext.QueryAsync<KeyValueDto>(businessQuery, new { Section = configCode });
            var setting = new List<InvoiceChargeSettingDto>();
            foreach (KeyValueDto item in keyValues)
            {
                // A Value of null makes JsonSerializer throw. A Value holding the JSON literal
                // null adds a null entry, and the Key lookups below then fail on it. Either case
                // stops the whole list.
                setting.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(item.Value));
            }
            // SingleOrDefault scans the whole list, so it throws as soon as two entries share the
            // key, even if only one has a product code.
            long sefarooService = setting.SingleOrDefault(x => x.Key == "ServiceFee")?.ProductCode ?? 0;
            long shippingProduct = setting.SingleOrDefault(x => x.Key == "ShippingCostService")?.ProductCode ?? 0;
            // Tip lines are read through the DD alias in this query, because D is taken by the
            // courier print count.
            long tipProduct = setting.SingleOrDefault(x => x.Key == "TipCostService")?.ProductCode ?? 0;

            // The courier subquery C yields one row per invoice and courier, dated by that
            // courier's latest transport. An invoice served by two couriers therefore lists its
            // order twice. A row passes the type test when any one of the three conditions holds,
            // so a Type 2 order with a delivery time appears here and not in the takeaway list.
            // StorePrintCount, CashDeskPrintCount and CourierPrintCount come from PrintTypes 2, 1
            // and 3. Each is the latest report's ResendCount plus one, so 0 means nothing was
            // printed.
            businessQuery = $"""
            SELECT
               Code = Od.Code,
               Number = F.CodeAtf,
               Od.RegDate,
               F.InsertTime AS RegTime,
               F.SalMali AS FiscalYear,
               Od.DeliveryDatetime ,
               ISNULL(CONVERT(VARCHAR(8), Od.DeliveryDatetime, 108), '') AS DeliveryTime,
               Od.DeliveryType,
               NetPrice = ISNULL(Fc.TotalPrice,0)-ISNull(F.RoundAmount,0),
               CorrespondentTitle = Th.FullNameFamil + 
                   CASE 
                       WHEN F.CustomerDesc <> Th.FullNameFamil THEN ' - ' + F.CustomerDesc 
                       ELSE '' 
                   END,
               OrderingChannelName = Oc.Name,
               InvoiceSerial = Od.InvoiceSerial,
               CourierCorrespondentCode = C.CorrespondentCode,
               CourierCorrespondentName = C.CorrespondentName,
               IsConfirmed = F.Gatee,
               DeliveryAddress = F.AddressTahvilKala,
               Od.Summary,
               CourierAssignDate = c.RegDate,
               PrePaymentAmount = ISNULL(Pr.SettleAmount,0),
               Ts.SettleAmount,
               Ts.SettleDateTime,
               RemainedAmount = ISNULL(Fc.TotalPrice,0) - ISNULL(Ts.SettleAmount,0) - ISNULL(Pr.SettleAmount,0)-ISNull(F.RoundAmount,0),
               RoundAmount=ISNULL(F.RoundAmount,0),
               CourierShareAmount = Od.DeliveryCourierShareAmount,
               TipAmount=ISNULL(DD.NetPrice,0),
               ShippingCostAmount=ISNULL(T.NetPrice,0),
               ServiceAmount = ISNULL(H.NetPrice,0),
               IssuerUserName = Us.UserName,
               IsCanceled = F.IsEbtal,
               IsReserve = ISNULL(Od.IsReserve,0),
               StorePrintCount = ISNULL(S.ResendCount,0),
               CashDeskPrintCount = ISNULL(B.ResendCount,0),
               CourierPrintCount = ISNULL(D.ResendCount,0)
            FROM Res_Ordering Od
            INNER JOIN Factor F ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
            LEFT JOIN Res_Ordering Od2 ON Od2.Code = Od.BaseCode 
            LEFT JOIN TarafHV Th ON Th.Code = F.Code_Tarafh
            LEFT JOIN LUsers Us ON us.UserCode = F.CodeUserInsert    
            LEFT JOIN V_An_SanadPrice Fc ON Fc.FC_Code = Od.InvoiceSerial AND Fc.SalMali = Od.InvoiceFiscalYear
            LEFT JOIN Sl_OrderingChannel Oc ON Oc.Code = F.OrderingChannelCode
            LEFT JOIN (
               SELECT DISTINCT
                   C.CorrespondentCode,
                   CorrespondentName = Th.FullNameFamil,
                   InvoiceSerial = Rz.Factor_No,
                   FiscalYear = Rz.SalMali,
                   RegDate = max(C.RegDate)
               FROM Res_Courier_Transport C
               INNER JOIN RizFactor Rz ON Rz.Code = C.InvoiceItemCode
               INNER JOIN TarafHV Th ON Th.Code = C.CorrespondentCode
               GROUP by Rz.SalMali,Rz.Factor_No,C.CorrespondentCode,Th.FullNameFamil
            ) C ON C.InvoiceSerial = Od.InvoiceSerial AND c.FiscalYear = Od.InvoiceFiscalYear
            LEFT JOIN (
               SELECT
                   SettleAmount = SUM(Mablagh),
                   InvoiceSerial = CodeSanad,
                   FiscalYear = SalMali,
                   SettleDateTime = MAX(RegDateM)

               FROM Sl_payInfo
               WHERE CodeNoeePardakht != 4
               GROUP By CodeSanad,SalMali
            ) Ts ON Ts.InvoiceSerial = Od.InvoiceSerial AND Ts.FiscalYear = Od.InvoiceFiscalYear
            LEFT JOIN (
               SELECT
                   SettleAmount = SUM(Mablagh),
                   InvoiceSerial = CodeSanad,
                   FiscalYear = SalMali
               FROM Sl_payInfo
               WHERE CodeNoeePardakht != 4
               GROUP By CodeSanad,SalMali
            ) Pr ON Pr.InvoiceSerial = Od2.InvoiceSerial AND Pr.FiscalYear = Od2.InvoiceFiscalYear
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz
               INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={sefarooService}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) H
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz
               INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={shippingProduct}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) T
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz
               INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={tipProduct}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) DD
            OUTER APPLY(
               SELECT TOP 1 
                   ResendCount = (ResendCount + 1)
               FROM Gn_AutoPrintReports T1
               INNER JOIN Gn_AutoPrint T2 ON T1.CodeAutoPrint = T2.Code
               WHERE T2.PrintType = 2 AND IdFactor = Fc.FC_Code AND CodeYear = Fc.SalMali
               ORDER BY T1.Code DESC
            ) S
            OUTER APPLY(
               SELECT TOP 1 
                   ResendCount = (ResendCount + 1)
               FROM Gn_AutoPrintReports T1
               INNER JOIN Gn_AutoPrint T2 ON T1.CodeAutoPrint = T2.Code
               WHERE T2.PrintType = 1 AND IdFactor = Fc.FC_Code AND CodeYear = Fc.SalMali
               ORDER BY T1.Code DESC
            ) B
            OUTER APPLY(
               SELECT TOP 1 
                   ResendCount = (ResendCount + 1)
               FROM Gn_AutoPrintReports T1
               INNER JOIN Gn_AutoPrint T2 ON T1.CodeAutoPrint = T2.Code
               WHERE T2.PrintType = 3 AND IdFactor = Fc.FC_Code AND CodeYear = Fc.SalMali
               ORDER BY T1.Code DESC
            ) D
            WHERE 1=1
               AND (Od.Type = 3 OR Od.DeliveryDateTime IS NOT NULL OR F.SaleModelCode = 1)
               {(date is not null ? "AND CAST(Od.RegDate as date) = " + date.GetSystemDateToSql() : "")}
               {(!string.IsNullOrEmpty(fromDateTime) ? "AND F.DateM >= '" + fromDateTime.Replace("'", "''") + "'" : "")}
               {(!string.IsNullOrEmpty(toDateTime) ? "AND F.DateM <= '" + toDateTime.Replace("'", "''") + "'" : "")}
               {(isSettle != null && isSettle.Value ? "AND Fc.TotalPrice <= ISNULL(Ts.SettleAmount,0)" : "")}
               {(isSettle != null && !isSettle.Value ? "AND Fc.TotalPrice > ISNULL(Ts.SettleAmount,0)" : "")}
               {(isCanceled != null && isCanceled.Value ? "AND F.IsEbtal = 1 " : "")}
               {(isCanceled != null && !isCanceled.Value ? "AND F.IsEbtal = 0 " : "")}
               {(isReserve != null && isReserve.Value ? "AND ISNULL(Od.IsReserve,0) = 1" : "")}
               {(isReserve != null && !isReserve.Value ? "AND  ISNULL(Od.IsReserve,0) = 0" : "")}
               {(zoneCode.HasValue ? "AND Th.ZoneCode = @ZoneCode" : "")}
            """;
            // The anonymous object is always passed. When zoneCode is null, the SQL has no
            // @ZoneCode and the null parameter has no effect. The zone belongs to the customer
            // record in TarafHV, not to the order's own DeliveryZoneCode.
            return await GetAllAsync<DeliveryOrderingDto>(businessQuery, filter, pageNo, sort, null, new { ZoneCode = zoneCode });
        }
        /// <summary>
        /// This is the paged takeaway list: Type 2 orders with no delivery time. Its Factor join is
        /// a LEFT join, so an order without an invoice is still listed, with NULL invoice fields.
        /// </summary>
        public async Task<ResultSet<TakeAwayOrderingDto>> GetAllTakeAwayAsync(DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isSettle, bool? isReserve, string filter, string sort, int pageNo)
        {
            // The first value of this variable is the settings query, as in the other two lists.
            string businessQuery = "";
            string configCode = nameof(KeyValueModel.SefarooService);

            businessQuery = @"SELECT [Key] = Key_
      ,Value = Value_
      ,Description = Tozihat
 FROM KeyValue
WHERE Tozihat = @Section ";

            // As in the other lists, an empty or null toHour becomes 23:59 on the next line, while
            // fromHour is used as given.
            string? fromDateTime = fromDate?.ConcatDateAndTime(fromHour);
            string? toDateTime = toDate?.ConcatDateAndTime(toHour == null || toHour == "" ? "23:59" : toHour);

            // The same settings query and section are used here. Changing the setting keys means
            // changing all three list methods.
            var keyValues = await _connectionContext.QueryAsync<KeyValueDto>(businessQuery, new { Section = configCode });
            var setting = new List<InvoiceChargeSettingDto>();
            foreach (KeyValueDto item in keyValues)
            {
                // A setting row whose text is not valid JSON throws here and fails the whole
                // takeaway list.
                setting.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(item.Value));
            }
            long sefarooService = setting.SingleOrDefault(x => x.Key == "ServiceFee")?.ProductCode ?? 0;
            long shippingProduct = setting.SingleOrDefault(x => x.Key == "ShippingCostService")?.ProductCode ?? 0;
            // The three codes feed the H, T and D apply blocks of the query below.
            long tipProduct = setting.SingleOrDefault(x => x.Key == "TipCostService")?.ProductCode ?? 0;

            // Factor is LEFT joined here, so for an order with no invoice F and Fc are NULL and
            // NetPrice and RemainedAmount come out NULL. A from or to date, or a settle filter,
            // compares those NULLs and drops such orders. The lists stay visible only when no such
            // filter is set. Canceled invoices are never filtered out here, because this list has
            // no isCanceled parameter. The with(nolock) hints read rows that other transactions
            // have not committed yet.
            businessQuery = $"""
            SELECT 
               Code = Od.Code,
               Number = F.CodeAtf,
               Od.RegDate,
               F.InsertTime AS RegTime,
               NetPrice = Fc.TotalPrice-ISNULL(F.RoundAmount,0),
               Od.Summary,
               CorrespondentTitle = Th.FullNameFamil + 
                   CASE 
                       WHEN F.CustomerDesc <> Th.FullNameFamil THEN ' - ' + F.CustomerDesc 
                       ELSE '' 
                   END,
               InvoiceSerial = Od.InvoiceSerial,
               InvoiceFiscalYear = Od.InvoiceFiscalYear,
               PrePaymentAmount = ISNULL(Pr.SettleAmount,0),
               Ts.SettleAmount,
               Ts.SettleDateTime,
               RemainedAmount = Fc.TotalPrice - ISNULL(Ts.SettleAmount,0) - ISNULL(Pr.SettleAmount,0)-ISNULL(F.RoundAmount,0),
               RoundAmount=ISNULL(F.RoundAmount,0),
               TipAmount=ISNULL(D.NetPrice,0),
               ShippingCostAmount=ISNULL(T.NetPrice,0),
               ServiceAmount = ISNULL(H.NetPrice,0),
               IssuerUserName = Us.UserName,
               IsConfirmed = F.Gatee,
               IsCanceled = F.IsEbtal,
               IsReserve = ISNULL(Od.IsReserve,0),
               StorePrintCount = ISNULL(S.ResendCount,0),
               CashDeskPrintCount = ISNULL(B.ResendCount,0),
               PagerNo = Od.Pager
            FROM Res_Ordering Od with(nolock)
            LEFT JOIN Factor F with(nolock) ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
            LEFT JOIN Res_Ordering Od2 with(nolock) ON Od2.Code = Od.BaseCode 
            LEFT JOIN LUsers Us with(nolock) ON us.UserCode = F.CodeUserInsert    
            LEFT JOIN TarafHV Th with(nolock) ON Th.Code = F.Code_Tarafh
            LEFT JOIN V_An_SanadPrice Fc with(nolock) ON Fc.FC_Code = Od.InvoiceSerial AND Fc.SalMali = Od.InvoiceFiscalYear
            LEFT JOIN (
               SELECT
                   SettleAmount = SUM(Mablagh),
                   InvoiceSerial = CodeSanad,
                   FiscalYear = SalMali,
                   SettleDateTime = MAX(RegDateM)
               FROM Sl_payInfo
               WHERE CodeNoeePardakht != 4
               GROUP By CodeSanad,SalMali
            ) Ts ON Ts.InvoiceSerial = Od.InvoiceSerial AND Ts.FiscalYear = Od.InvoiceFiscalYear
            OUTER APPLY(
               SELECT TOP 1 
                   ResendCount = (ResendCount + 1)
               FROM Gn_AutoPrintReports T1 with(nolock)
               INNER JOIN Gn_AutoPrint T2 with(nolock) ON T1.CodeAutoPrint = T2.Code
               WHERE T2.PrintType = 2 AND IdFactor = Fc.FC_Code AND CodeYear = Fc.SalMali
               ORDER BY T1.Code DESC
            ) S
            OUTER APPLY(
               SELECT TOP 1 
                   ResendCount = (ResendCount + 1)
               FROM Gn_AutoPrintReports T1 with(nolock)
               INNER JOIN Gn_AutoPrint T2 with(nolock) ON T1.CodeAutoPrint = T2.Code
               WHERE T2.PrintType = 1 AND IdFactor = Fc.FC_Code AND CodeYear = Fc.SalMali
               ORDER BY T1.Code DESC
            ) B
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz with(nolock)
               INNER JOIN Kala Ka with(nolock) ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={sefarooService}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) H
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz with(nolock)
               INNER JOIN Kala Ka with(nolock) ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={shippingProduct}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) T
            OUTER APPLY(
               SELECT 
                   NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez
               FROM RizFactor Rz with(nolock)
               INNER JOIN Kala Ka with(nolock) ON Ka.Code = Rz.Code_Kala
               WHERE Ka.Code ={tipProduct}
                   AND Rz.Factor_No = Fc.FC_Code
                   AND Rz.SalMali = Fc.SalMali
            ) D
            LEFT JOIN (
               SELECT
                   SettleAmount = SUM(Mablagh),
                   InvoiceSerial = CodeSanad,
                   FiscalYear = SalMali
               FROM Sl_payInfo with(nolock)
               WHERE CodeNoeePardakht != 4
               GROUP By CodeSanad,SalMali
            ) Pr ON Pr.InvoiceSerial = Od2.InvoiceSerial AND Pr.FiscalYear = Od2.InvoiceFiscalYear
            WHERE 1=1
               AND Od.Type = 2
               AND Od.DeliveryDateTime IS NULL
               {(!string.IsNullOrEmpty(fromDateTime) ? "AND F.DateM >= '" + fromDateTime.Replace("'", "''") + "'" : "")}
               {(!string.IsNullOrEmpty(toDateTime) ? "AND F.DateM <= '" + toDateTime.Replace("'", "''") + "'" : "")}
               {(isSettle != null && isSettle.Value ? "AND Fc.TotalPrice <= ISNULL(Ts.SettleAmount,0)" : "")}
               {(isSettle != null && !isSettle.Value ? "AND Fc.TotalPrice > ISNULL(Ts.SettleAmount,0)" : "")}
               {(isReserve != null && isReserve.Value ? "AND ISNULL(Od.IsReserve,0) = 1" : "")}
               {(isReserve != null && !isReserve.Value ? "AND  ISNULL(Od.IsReserve,0) = 0" : "")}
            """;
            // The finished query is paged by the generic GetAllAsync with the given filter, sort
            // and page number. No extra parameters are passed, because every value is already in
            // the SQL text.
            return await GetAllAsync<TakeAwayOrderingDto>(businessQuery, filter, pageNo, sort, null);
        }
        /// <summary>
        /// This is the paged reservation list. IsDone is 1 once another order points back to the
        /// reservation through BaseCode. More than one such order repeats the reservation row.
        /// </summary>
        public async Task<ResultSet<ReserveOrderingDto>> GetAllReserveAsync(DateTime? fromDate, DateTime? toDate, byte? type, long? invoiceSerial, string filter, string sort, int pageNo)
        {

            // Only rows with IsReserve 1 are listed, and a NULL flag counts as 0. The date range
            // compares the day the reservation was registered, not the day it is booked for. The
            // invoiceSerial filter matches F.Code in any fiscal year. FromHour and ToHour keep the
            // first five characters of style 108, so a StartDate at 19:30:00 gives 19:30.
            // SettleAmount covers only the reservation's own invoice. OrderingInvoiceSerial is the
            // invoice of the order that points back through BaseCode.
            string businessQuery = $"""
            SELECT 
               CustomerCode=Th.Code,
               Code = Od.Code,
               CeremonyType = Od.ReserveCeremonyType,
               Od.RegDate,
               CorrespondentTitle = Th.FullNameFamil + 
                   CASE 
                       WHEN F.CustomerDesc <> Th.FullNameFamil THEN ' - ' + F.CustomerDesc 
                       ELSE '' 
                   END,
               Date = Od.StartDate,
               FromHour = CONVERT(varchar(5),CAST(Od.StartDate as time),108) ,
               ToHour = CONVERT(varchar(5),CAST(Od.EndDate as time),108) ,
               Od.GuestCount,
               DocumentTypeCode = F.State,
               CorrespondentCode = F.Code_Tarafh,
               InvoiceSerial = F.Code,
               FiscalYear = F.SalMali,
               Od.Type,
               TypeName = 
                   CASE
                       WHEN Od.Type = 1 THEN N'سالن'
                       WHEN Od.Type = 2 THEN N'بیرون بر / حضوری'
                       WHEN Od.Type = 3 THEN N'ارسال'
                       ELSE ''
                   END,
               IsDone = CASE WHEN Od2.Code IS NULL THEN 0 ELSE 1 END,
               OrderingInvoiceSerial = Od2.InvoiceSerial,
               Address = F.AddressTahvilKala,
               SettleAmount = ISNULL(Ts.SettleAmount,0),
               RoundAmount=ISNULL(F.RoundAmount,0)
            FROM Res_Ordering Od with(nolock)
            LEFT JOIN Res_Ordering Od2 with(nolock) ON Od2.BaseCode = Od.Code
            LEFT JOIN V_An_SanadPrice Fc with(nolock) ON Fc.FC_Code = Od.InvoiceSerial AND Fc.SalMali = Od.InvoiceFiscalYear
            LEFT JOIN Factor F with(nolock) ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
            LEFT JOIN TarafHV Th with(nolock) ON Th.Code = F.Code_Tarafh
            LEFT JOIN (
               SELECT
                   SettleAmount = SUM(Mablagh),
                   InvoiceSerial = CodeSanad,
                   FiscalYear = SalMali
               FROM Sl_payInfo with(nolock)
               WHERE CodeNoeePardakht != 4
               GROUP By CodeSanad,SalMali
            ) Ts ON Ts.InvoiceSerial = Od.InvoiceSerial AND Ts.FiscalYear = Od.InvoiceFiscalYear
            WHERE 1=1
               AND ISNULL(Od.IsReserve,0) = 1
               {(fromDate is not null ? "AND CAST(Od.RegDate as date) >= " + fromDate.GetSystemDateToSql() : "")}
               {(toDate is not null ? "AND CAST(Od.RegDate as date) <= " + toDate.GetSystemDateToSql() : "")}
               {(type is not null ? $"AND Od.Type = {type}" : "")}
               {(invoiceSerial != null ? $"AND F.Code = {invoiceSerial}" : "")}
            """;
            // The query goes to the paged GetAllAsync like the other lists. Each filter value is
            // already placed in the SQL text, so no parameter object is given.
            return await GetAllAsync<ReserveOrderingDto>(businessQuery, filter, pageNo, sort, null);
        }
        /// <summary>
        /// A fiscalYear of 0 means any year, and the first match by Code is returned. Orders
        /// without a matching invoice are never returned.
        /// </summary>
        public async Task<OrderingDto?> GetAsync(long code, short fiscalYear = 0)
        {
            // Od.* maps every order column onto OrderingDto by name, and Number adds the invoice's
            // CodeAtf. An order that has not been linked to an invoice yet is not found here.
            string sql = $"""
               SELECT 
                  Od.* ,
                  Number = F.CodeAtf
               FROM Res_Ordering Od 
               INNER JOIN Factor F ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
               WHERE Od.Code = {code} 
               """;

            // The fiscal-year condition is added only for a non-zero year, so 0 is the value that
            // turns the filter off.
            if (fiscalYear != 0)
            {
                // The condition is appended after the WHERE line, and its leading spaces keep it
                // apart from the code test. It filters on the invoice's SalMali, which equals the
                // order's InvoiceFiscalYear through the join.
                sql = sql + "  AND F.SalMali=" + fiscalYear.ToString();
            }

            // Returns null when no row matches. Several matches occur only when fiscalYear is 0,
            // and then the query has no ORDER BY, so which row comes first is not fixed.
            return await _connectionContext.QueryFirstOrDefaultAsync<OrderingDto?>(sql);
        }
        /// <summary>
        /// When shippingCostProductCode is null, it is turned into a number through ToLong before
        /// it goes into the SQL. The shipping columns are NULL when no line for that product
        /// exists. serviceCostProductCode is not read.
        /// </summary>
        public async Task<OrderingDto?> GetByInvoiceSerialAsync(long invoiceSerial, short fiscalYear, long? shippingCostProductCode = null, long? serviceCostProductCode = null)
        {
            // H reads the invoice lines of the shipping product. NetPrice is the amount minus the
            // discount plus tax and toll, so SumMablagh 100, Takhfif_Riz 10, MablaghMaliyat 9 and
            // MablaghAvarez 1 give 100, while SumPrice stays 100. Two lines of that product, or
            // two couriers in B, repeat the order row. The three apply blocks S, C and D supply
            // the store, cash-desk and courier print counts from PrintTypes 2, 1 and 3.
            string sql = $"""
               SELECT 
                  Od.TableCode,
                  Od.GuestCount,
                  Od.RegDate,
                  Od.StartDate,
                  Od.EndDate,
                  Od.InvoiceSerial,
                  Od.InvoiceFiscalYear,
                  Od.Code,
                  od.Type,
                  Od.TakeAwayType,
                  Od.DeliveryCourierShareAmount,
                  Od.Summary,
                  Od.DeliveryLat,
                  Od.DeliveryLng,
                  Od.TipAmount,
                  Od.DeliveryDateTime,
                  DeliveryAddress = F.AddressTahvilKala,
                  Od.IsReserve,
                  Od.ReserveCeremonyType,
                  Od.DeliveryType,
                  AudienceCode = F.Code_Tarafh,
                  ShippingCostNetAmount = H.NetPrice,
                  ShippingCostAmount = H.SumPrice,
                  StorePrintCount = ISNULL(S.ResendCount,0),
                  CashDeskPrintCount = ISNULL(C.ResendCount,0),
                  CourierPrintCount = ISNULL(D.ResendCount,0),
                  CourierCorrespondentCode = B.CorrespondentCode,
                  CourierCorrespondentName = B.CorrespondentName,
                  PagerNo = Od.Pager,
                  RoundAmount=ISNULL(F.RoundAmount,0)
               FROM Res_Ordering Od with(nolock)
               INNER JOIN Factor F with(nolock) ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
               LEFT JOIN (
                  SELECT DISTINCT
                      C.CorrespondentCode,
                      CorrespondentName = Th.FullNameFamil,
                      InvoiceSerial = Rz.Factor_No,
                      FiscalYear = Rz.SalMali,
                      RegDate = max(C.RegDate)
                  FROM Res_Courier_Transport C with(nolock)
                  INNER JOIN RizFactor Rz with(nolock) ON Rz.Code = C.InvoiceItemCode
                  INNER JOIN TarafHV Th with(nolock) ON Th.Code = C.CorrespondentCode
                  GROUP by Rz.SalMali,Rz.Factor_No,C.CorrespondentCode,Th.FullNameFamil
               ) B ON B.InvoiceSerial = Od.InvoiceSerial AND B.FiscalYear = Od.InvoiceFiscalYear
               OUTER APPLY(
                  SELECT 
                      NetPrice = SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez,
                      SumPrice = SumMablagh
                  FROM RizFactor Rz with(nolock)
                  INNER JOIN Kala Ka with(nolock) ON Ka.Code = Rz.Code_Kala
                  WHERE Ka.Code = {shippingCostProductCode.ToLong()}
                      AND Rz.Factor_No = F.Code
                      AND Rz.SalMali = F.SalMali
               ) H
               OUTER APPLY(
                  SELECT TOP 1 
                      ResendCount = (ResendCount + 1)
                  FROM Gn_AutoPrintReports T1 with(nolock)
                  INNER JOIN Gn_AutoPrint T2 with(nolock) ON T1.CodeAutoPrint = T2.Code
                  WHERE T2.PrintType = 2 AND IdFactor = F.Code AND CodeYear = F.SalMali
                  ORDER BY T1.Code DESC
               ) S
               OUTER APPLY(
                  SELECT TOP 1 
                      ResendCount = (ResendCount + 1)
                  FROM Gn_AutoPrintReports T1 with(nolock)
                  INNER JOIN Gn_AutoPrint T2 with(nolock) ON T1.CodeAutoPrint = T2.Code
                  WHERE T2.PrintType = 1 AND IdFactor = F.Code AND CodeYear = F.SalMali
                  ORDER BY T1.Code DESC
               ) C
               OUTER APPLY(
                  SELECT TOP 1 
                      ResendCount = (ResendCount + 1)
                  FROM Gn_AutoPrintReports T1 with(nolock)
                  INNER JOIN Gn_AutoPrint T2 with(nolock) ON T1.CodeAutoPrint = T2.Code
                  WHERE T2.PrintType = 3 AND IdFactor = F.Code AND CodeYear = F.SalMali
                  ORDER BY T1.Code DESC
               ) D
               WHERE Od.InvoiceSerial = {invoiceSerial} AND InvoiceFiscalYear = {fiscalYear}
               """;
            // Only the first row is mapped. When shipping lines or couriers repeat the row, which
            // of them is returned depends on the server's row order.
            return await _connectionContext.QueryFirstOrDefaultAsync<OrderingDto?>(sql);
        }
        /// <summary>
        /// Reads from the invoice side, so an invoice without an order still returns, with NULL
        /// order fields. The correspondent join is INNER, so an invoice without a TarafHV row
        /// returns null. ZoneCode -1 marks a customer with no zone.
        /// </summary>
        public async Task<OrderingInvoiceDto?> GetInvoiceAsync(long invoiceSerial, short fiscalYear)
        {
            // CorrespondentTel takes the invoice's own phone number and falls back to the
            // customer's mobile number. TableName becomes an empty string when there is no table
            // or order, while TableCode stays NULL. ZoneCode, ZoneName and ShippingCost come from
            // the customer's zone, not from the order. Two orders linked to one invoice give two
            // rows.
            string sql = $"""
               SELECT 
                  TableCode=Res.TableCode,
                  TableName=ISNULL(Tbl.Name,''),
                  GuestCount=Res.GuestCount,
                  PagerNo=Res.Pager,
                  Serial = F.Code,
                  Date = DateM,
                  Time = InsertTime,
                  IssuerUserName = L.UserName,
                  FiscalYear = F.SalMali,
                  DocumentTypeCode = F.State,
                  CorrespondentTitle = Th.FullNameFamil + 
                      CASE 
                          WHEN F.CustomerDesc <> Th.FullNameFamil THEN ' - ' + F.CustomerDesc
                          ELSE '' 
                      END,
                  CorrespondentTel = ISNULL(F.EtcTel,Th.MobileNo),
                  CorrespondentCode = F.Code_Tarafh,
                  OrderingChannelCode,
                  SaleModelCode,
                  Summary = F.Tozihat,
                  ReferenceCode = CodeAtf,
                  Number = F.CodeUser,
                  SaleType=Res.Type,
                  ZoneCode=ISNULL(Zo.Code,-1),
                  ZoneName=ISNULL(Zo.Name,''),
                  ShippingCost=ISNULL(Zo.ShippingCost,0),
                  TipAmount = ISNULL(Res.TipAmount,0),
                  TakeAwayType,
                  CashDeskPrintCount = ISNULL(C.ResendCount,0),
                  StorePrintCount = ISNULL(S.ResendCount,0),
                  CourierPrintCount = ISNULL(D.ResendCount,0),
                  RoundAmount=ISNULL(F.RoundAmount,0),
                  RoundAmountBase=ISNULL(F.RoundAmountBase,0)
               FROM Factor F with(nolock)
               LEFT JOIN Res_Ordering Res with(nolock) ON Res.InvoiceSerial=F.Code AND Res.InvoiceFiscalYear=F.SalMali
               LEFT JOIN lusers L with(nolock) ON L.usercode = F.codeuserinsert 
               INNER JOIN TarafHV Th with(nolock) ON Th.Code = F.Code_Tarafh
               LEFT JOIN [Zone] Zo with(nolock) ON Zo.Code=Th.ZoneCode
               LEFT JOIN Res_Hall_Table Tbl with(nolock) ON Res.TableCode=Tbl.Code
               OUTER APPLY(
                  SELECT TOP 1 
                      ResendCount = (ResendCount + 1)
                  FROM Gn_AutoPrintReports T1 with(nolock)
                  INNER JOIN Gn_AutoPrint T2 with(nolock) ON T1.CodeAutoPrint = T2.Code
                  WHERE T2.PrintType = 1 AND IdFactor = F.Code AND CodeYear = F.SalMali
                  ORDER BY T1.Code DESC
               ) C
               OUTER APPLY(
                  SELECT TOP 1 
                      ResendCount = (ResendCount + 1)
                  FROM Gn_AutoPrintReports T1 with(nolock)
                  INNER JOIN Gn_AutoPrint T2 with(nolock) ON T1.CodeAutoPrint = T2.Code
                  WHERE T2.PrintType = 3 AND IdFactor = F.Code AND CodeYear = F.SalMali
                  ORDER BY T1.Code DESC
               ) D
               OUTER APPLY(
                  SELECT TOP 1 
                      ResendCount = (ResendCount + 1)
                  FROM Gn_AutoPrintReports T1 with(nolock)
                  INNER JOIN Gn_AutoPrint T2 with(nolock) ON T1.CodeAutoPrint = T2.Code
                  WHERE T2.PrintType = 2 AND IdFactor = F.Code AND CodeYear = F.SalMali
                  ORDER BY T1.Code DESC
               ) S
               WHERE F.Code = {invoiceSerial} AND F.SalMali = {fiscalYear}
               """;
            // Only the first row is mapped, and null is returned when the invoice does not exist
            // or the customer join fails.
            return await _connectionContext.QueryFirstOrDefaultAsync<OrderingInvoiceDto?>(sql);
        }
        /// <summary>
        /// Counts the open, uncancelled dine-in orders on a table. The result is read as a byte, so
        /// the count is expected to stay below 256.
        /// </summary>
        public async Task<byte> GetTableOrderingCount(short tableCode)
        {
            // An order is counted only once it has a StartDate and until UpdateEndDateAsync stamps
            // its EndDate. An order with an invoice but no start time does not occupy the table.
            // Canceled invoices are left out.
            string sql = $"""
               SELECT COUNT(*) 
               FROM Res_Ordering Od
               INNER JOIN Factor F ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
               WHERE F.IsEbtal = 0
                   AND [Type] = 1 
                   AND EndDate IS NULL 
                   AND StartDate IS NOT NULL
                   AND TableCode = {tableCode}
               """;
            // COUNT(*) always returns one row, so a table with no open orders gives 0 rather than
            // null.
            return await _connectionContext.ExecuteScalarAsync<byte>(sql);
        }
        /// <summary>
        /// Lists each user who registered at least one invoice linked to an order. A user with no
        /// LUsers row is dropped by the inner join. DISTINCT removes repeats only when both the
        /// code and the name are the same.
        /// </summary>
        public async Task<IEnumerable<CodeNameModel>> GetSalePersonelList()
        {
            string sql = """
               SELECT Distinct Code=CodeUserInsert, Name=L.UserName
               FROM Res_Ordering Od
               INNER JOIN Factor F ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
               Inner Join LUsers L On L.UserCode=F.CodeUserInsert
               """;
            // Code is the inserting user's code and Name is the user name, mapped onto
            // CodeNameModel by these aliases.
            return await _connectionContext.QueryAsync<CodeNameModel>(sql);
        }
        /// <summary>
        /// Counts unconfirmed, uncancelled and non-reserved delivery orders in a year. Because the
        /// WHERE tests F columns, the LEFT JOIN works as an inner join here.
        /// </summary>
        public async Task<int> GetNotConfirmedCountAsync(short fiscalYear)
        {
            // The delivery test here is Type 3 or a delivery time, while
            // GetPendingOrdersForDelivery uses SaleModelCode 1 instead. The two counts can
            // therefore differ for the same year. The year test uses the order's own
            // InvoiceFiscalYear column.
            string sql = $"""
               SELECT COUNT(*) 
               FROM Res_Ordering Od with(nolock)
               LEFT JOIN Factor F with(nolock) ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
               WHERE F.Gatee = 0 
                   AND Od.InvoiceFiscalYear = {fiscalYear}
                   AND (Od.Type = 3 OR DeliveryDateTime IS NOT NULL)
                   AND F.IsEbtal = 0
                   AND ISNULL(IsReserve,0) = 0
               """;
            // A COUNT query always returns one row, so the result is 0 when nothing matches.
            return await _connectionContext.ExecuteScalarAsync<int>(sql);
        }
        /// <summary>
        /// This is the paged list of all sales for SaleSystemCode 5. Invoices with FT_CodeMoadel 20
        /// appear only if they have a payment row. The date parameter is not read. The hour filters
        /// compare the order's RegDate time of day on its own, separate from the date range.
        /// </summary>
        public async Task<ResultSet<AllOrderDto>> GetAllAsync(long? correspondentCode, long? creatoruserCode, int? AccState, DateTime? date, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isCanceled, string filter, string sort, int pageNo)
        {
            // Here F is the pricing view V_An_SanadPrice with its Fc_-prefixed invoice columns,
            // and fa is the Factor row reached through the order. The final WHERE on
            // fa.SaleSystemCode drops every invoice that has no order row, so the order join acts
            // as an inner join. OrderCount counts all of the customer's orders across every year.
            // CorrespondentCode and SubscriberCode hold the same value. An invoice linked to two
            // orders is listed twice.
            string businessQuery = $"""
            SELECT
               InvoiceSerial = F.Fc_Code,
               Number = fa.CodeAtf,
               RegDateLocal=F.Fc_DateF+' '+F.Fc_InsertTime,
               Od.RegDate,
            CorrespondentCode=Fc_Code_Tarafh,
            CorrespondentTitle=ta.Name,
            Mobile=F.Th_MobileNo,
            SubscriberCode=Fc_Code_Tarafh,
            FactorCode=F.Fc_Code,
            RoundAmount=ISNULL(fa.RoundAmount,0),
            CodeAccDoc=F.Fc_CodeHsSanad,
            OrderCount=Orc.OrderCount,
            OrderingChannelTitle=Oc.Name,
            IssuerUserName=Us.UserName,
            Address =F.Fc_AddressTahvilKala,
            Description=Od.Summary ,
            SumPrice= F.TotalPrice ,
            SumDiscount=F.Rz_SumTakhfif,
            SumValueAdded=F.SumMaliyatRiz+F.SumAvarezRiz ,
            SumNetPrice=F.TotalPrice -ISNULL(fa.RoundAmount,0), 
            Fc_CodeHsSanad, F.FT_Name, f.FC_Date_Reg, TypeName=F.Ft_Name
            FROM  V_An_SanadPrice F 
            LEFT JOIN Res_Ordering Od ON F.Fc_Code = Od.InvoiceSerial AND F.Fc_SalMali = Od.InvoiceFiscalYear
            LEFT JOIN LUsers Us ON us.UserCode = F.Fc_CodeUserInsert    
            Left JOIN Sl_OrderingChannel Oc ON Oc.Code = F.Fc_OrderingChannelCode
            LEFT JOIN TarafH ta ON ta.Code=F.FC_Code_Tarafh
            LEFT JOIN Factor fa ON fa.Code = Od.InvoiceSerial AND fa.SalMali = Od.InvoiceFiscalYear
            Left JOIN
            ( 
              SELECT  F.Code_Tarafh as Code_Tarafh,COUNT(*) AS OrderCount FROM Res_Ordering Od
              INNER JOIN Factor F  ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
              Group by F.Code_Tarafh
            ) AS Orc ON Orc.Code_Tarafh=F.Fc_Code_Tarafh
            WHERE fa.SaleSystemCode=5
            """;



            #region ConditionUsed
            // Model 1 invoices always pass the model test, while model 20 invoices pass only when
            // a payment row exists. The hour filters test only for null, unlike the lists above,
            // which also skip empty text. They compare the time of day of the order's RegDate. For
            // example, 08:00 to 12:00 keeps orders registered in that window on any day of the
            // date range.
            businessQuery = businessQuery + $""" 
                AND  (f.FT_CodeMoadel=1 or (f.FT_CodeMoadel=20 and F.Fc_Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=F.FC_Code and SalMali=f.Fc_SalMali))) 
                {(fromDate is not null ? " AND f.FC_Date_Reg >= " + fromDate.Value.GetSystemDate().NullIf("null") + " " : "")}
                {(fromHour is not null ? $" AND CAST(Od.RegDate as time) >= '{fromHour.Replace("'", "''")}'" : "")}
                {(toDate is not null ? " AND f.FC_Date_Reg <= " + toDate.Value.GetSystemDate().NullIf("null") + " " : "")}
                {(toHour is not null ? $" AND CAST(Od.RegDate as time) <= '{toHour.Replace("'", "''")}'" : "")}        
                {(isCanceled != null && isCanceled.Value ? " AND F.Fc_IsEbtal = 1 " : "")}
                {(isCanceled != null && !isCanceled.Value ? " AND F.Fc_IsEbtal = 0 " : "")}
                {(correspondentCode is not null ? $" AND F.Fc_Code_Tarafh = {correspondentCode} " : "")}
                {(creatoruserCode is not null ? $" AND F.Fc_CodeUserInsert = {creatoruserCode} " : "")}
             """;

            #endregion

            #region AccState
            // An AccState of 1 keeps invoices with an accounting document and 0 keeps those
            // without one. Null or any other value applies no filter.
            if ((AccState ?? -1).ToLong() == 1)
                businessQuery += " AND F.Fc_CodeHsSanad Is not Null ";
            else if ((AccState ?? -1).ToLong() == 0)
                businessQuery += " AND F.Fc_CodeHsSanad Is Null ";
            #endregion



            // The query, including any AccState condition, is paged by the generic GetAllAsync
            // with the given filter, sort and page number.
            return await GetAllAsync<AllOrderDto>(businessQuery, filter, pageNo, sort, null);
        }
        /// <summary>
        /// Totals for the same kind of filters as GetAllAsync, computed over one row. Payments are
        /// split by FT_CodeMoadel: model 1 feeds SumCash, SumTransfer and SumPay, and model 20
        /// feeds the *Pre totals. SumNetPrice does not subtract rounding, while the list does.
        /// Filters here use Fc_date_regm for both date and time.
        /// </summary>
        public async Task<AllOrderSummeryDto?> GetAllSummeryAsync(long? correspondentCode, long? creatoruserCode, int? AccState, DateTime? date, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isCanceled, string filter, string sort, int pageNo)
        {
            // Each apply block returns values only for its own model, so the other block's sums
            // stay NULL for that invoice. CASE with no ELSE leaves out other payment types. For
            // example, 300 by type 1, 200 by type 3 and 100 by type 2 on a model 1 invoice give
            // SumCash 300, SumTransfer 200 and SumPay 600. The order join is INNER, so an invoice
            // with two orders is counted twice. This query has no SaleSystemCode 5 condition.
            string businessQuery = $"""
            SELECT SumPrice= Sum(F.TotalPrice),
            	   SumDiscount=Sum(F.Rz_SumTakhfif),
            	   SumValueAdded=Sum(F.SumMaliyatRiz+F.SumAvarezRiz) ,
            	   SumNetPrice=Sum(F.TotalPrice),
            	   OrderCount=Count(*),
            	   SumCash=Sum(SumCash), 
                  SumTransfer=Sum(SumTransfer),
            	   SumPay=Sum(SumPay),
                  SumPayPre=Sum(SumPayPre),
                  SumCashPre=Sum(SumCashPre),
                  SumTransferPre=Sum(SumTransferPre)
            FROM V_An_SanadPrice F 
            Inner JOIN Res_Ordering Od ON F.fc_Code = Od.InvoiceSerial AND F.Fc_SalMali = Od.InvoiceFiscalYear
            Outer apply ( SELECT SumCash = Sum(Case When CodeNoeePardakht = 1 then Mablagh end),
            						  SumTransfer = Sum(CASE WHEN CodeNoeePardakht = 3 THEN Mablagh end),
            						  SumPay=Sum(Mablagh)
                          FROM Sl_PayInfo 
                          WHERE CodeSanad = f.Fc_Code
                           AND CodeNoeePardakht != 4 
                           AND SalMali= f.Fc_SalMali 
                           and F.FT_CodeMoadel=1)p
            Outer apply ( SELECT SumPayPre=Sum(Mablagh ),
                                 SumCashPre = Sum(CASE WHEN CodeNoeePardakht = 1 THEN Mablagh end),
                                 SumTransferPre = Sum(CASE WHEN CodeNoeePardakht = 3 THEN Mablagh end)
                          FROM Sl_PayInfo 
                          WHERE CodeSanad = f.Fc_Code
                           AND CodeNoeePardakht != 4 
                           AND SalMali= f.Fc_SalMali 
                           and F.FT_CodeMoadel=20 )p2
            WHERE  (f.FT_CodeMoadel=1 or (f.FT_CodeMoadel=20 and F.Fc_Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=F.FC_Code and SalMali=f.Fc_SalMali)))  

            {(fromDate is not null ? " AND CAST(F.Fc_date_regm as date) >= " + fromDate.GetSystemDateToSql() : "")}
            {(fromHour is not null ? $" AND CAST(F.Fc_date_regm as time) >= '{fromHour.Replace("'", "''")}'" : "")}
            {(toDate is not null ? " AND CAST(F.Fc_date_regm as date) <= " + toDate.GetSystemDateToSql() : "")}
            {(toHour is not null ? $" AND CAST(F.Fc_date_regm as time) <= '{toHour.Replace("'", "''")}'" : "")}        
            {(isCanceled != null && isCanceled.Value ? " AND F.fc_IsEbtal = 1 " : "")}
            {(isCanceled != null && !isCanceled.Value ? " AND F.Fc_IsEbtal = 0 " : "")}
            {(correspondentCode is not null ? $" AND Fc_Code_Tarafh = {correspondentCode} " : "")}
            {(creatoruserCode is not null ? $" AND Fc_CodeUserInsert = {creatoruserCode} " : "")}
            """;

            #region AccState
            // The same AccState rule as in the list applies here, with the column left unqualified
            // because only the view carries it.
            if ((AccState ?? -1).ToLong() == 1)
                businessQuery += " AND Fc_CodeHsSanad Is not Null ";
            else if ((AccState ?? -1).ToLong() == 0)
                businessQuery += " AND Fc_CodeHsSanad Is Null ";
            #endregion


            // An aggregate with no GROUP BY always returns one row. When nothing matches,
            // OrderCount is 0 and every sum is NULL.
            return await _connectionContext.QueryFirstOrDefaultAsync<AllOrderSummeryDto?>(businessQuery);
        }
        /// <summary>
        /// Returns one row for each of the twelve months, with 0 minutes where there is no data.
        /// The month code comes from characters 6 and 7 of DateF when isPersianDate is true, and
        /// from the month of DateM otherwise. Only rows of Type 1 with an EndDate are averaged.
        /// </summary>
        public async Task<IEnumerable<OrderingTimeDto>> GetAverageTableTimeByMonthAsync(short fiscalYear, bool isPersianDate = true)
        {
            // Fn_ParseText2Table supplies the twelve two-digit month codes as text. The monthly
            // averages are LEFT joined onto them, so a month with no stays gets 0. The Gregorian
            // code pads the month number, so March becomes 03 and matches the list. The average is
            // an integer SUM/COUNT, so stays of 50, 55 and 61 minutes give 166/3 = 55. A stay with
            // no StartDate gives a NULL DATEDIFF, which SUM skips but COUNT still counts.
            string businessQuery = $"""
            SELECT Name = {(isPersianDate ? $"[dbo].[FN_GN_MonthNoToMonthNameShamsi](M.txt_value)" : " [dbo].[FN_GN_MonthNoToMonthNameMiladi](M.txt_value) ")}
            	,Code = M.txt_value
            	,AvgMinutes = ISNULL(T1.AvgMinutes, 0)
            FROM dbo.Fn_ParseText2Table('01,02,03,04,05,06,07,08,09,10,11,12', ',') M
            LEFT JOIN (
            	SELECT MonthCode = {(isPersianDate ? "SUBSTRING(F.DateF, 6, 2)" : "RIGHT('0' + CAST(DATEPART(m, F.DateM) AS varchar), 2) ")}
            		,AvgMinutes = SUM(DATEDIFF(MINUTE, Rs.StartDate, Rs.EndDate)) / COUNT(*)
            	FROM Res_Ordering Rs
            	INNER JOIN Factor F ON F.Code = Rs.InvoiceSerial
            		AND F.SalMali = Rs.InvoiceFiscalYear
            	WHERE Type = 1
            		AND Rs.EndDate IS NOT NULL
                   AND F.SalMali = {fiscalYear}
            	GROUP BY {(isPersianDate ? "SUBSTRING(F.DateF, 6, 2)" : " RIGHT('0' + CAST(DATEPART(m ,F.DateM) AS varchar), 2) ")}
            	) T1 ON T1.MonthCode = M.txt_value
            """;
            // The rows come back in the order the server returns them. The month names come from
            // the two FN_GN_MonthNoToMonthName functions.
            return await _connectionContext.QueryAsync<OrderingTimeDto>(businessQuery);
        }
        /// <summary>
        /// Returns one row per weekday code from 1 to 7, taken from DATEPART(WEEKDAY). Which day is
        /// code 1 depends on the server's DATEFIRST setting. This method averages Type 1 rows,
        /// as does the monthly one.
        /// </summary>
        public async Task<IEnumerable<OrderingTimeDto>> GetAverageTableTimeByWeekAsync(short fiscalYear)
        {
            // The weekday comes from the invoice date DateM, not from the stay itself. Codes from
            // 1 to 7 are joined against the text values from Fn_ParseText2Table. A weekday with no
            // stays gets 0. No Name column is selected, so that property of OrderingTimeDto keeps
            // its default.
            string businessQuery = $"""
            SELECT Code = M.txt_value
            	,AvgMinutes = ISNULL(T1.AvgMinutes, 0)
            FROM dbo.Fn_ParseText2Table('1,2,3,4,5,6,7', ',') M
            LEFT JOIN (
            	SELECT DayCode = DATEPART(WEEKDAY, F.DateM)
            		,AvgMinutes = SUM(DATEDIFF(MINUTE, Rs.StartDate, Rs.EndDate)) / COUNT(*)
            	FROM Res_Ordering Rs with(nolock)
            	INNER JOIN Factor F with(nolock) ON F.Code = Rs.InvoiceSerial
            		AND F.SalMali = Rs.InvoiceFiscalYear
            	WHERE Type = 1
            		AND Rs.EndDate IS NOT NULL
                   AND F.SalMali = {fiscalYear}
            	GROUP BY DATEPART(WEEKDAY, F.DateM)
            	) T1 ON T1.DayCode = M.txt_value
            """;
            // Seven rows are returned, and their order is the one the server produces.
            return await _connectionContext.QueryAsync<OrderingTimeDto>(businessQuery);
        }
        /// <summary>
        /// Gives the average number of minutes from order registration to the latest courier
        /// assignment, per month. Only invoices that have at least one courier transport row are
        /// included, because the courier subquery uses an INNER JOIN. It follows the same
        /// month-code rules as GetAverageTableTimeByMonthAsync.
        /// </summary>
        public async Task<IEnumerable<OrderingTimeDto>> GetAverageCourierAssignTimeByMonthAsync(short fiscalYear, bool isPersianDate = true)
        {
            // The time runs from the order's RegDate to its latest courier transport. An order
            // registered at 12:00 with couriers assigned at 12:10 and 12:25 adds 25 minutes. Only
            // Type 3 rows count here, so delivery orders of another type with a delivery time are
            // left out, even though the delivery list shows them. The C subquery groups by
            // invoice, which gives one row per invoice.
            string businessQuery = $"""
            SELECT Name = {(isPersianDate ? $"[dbo].[FN_GN_MonthNoToMonthNameShamsi](M.txt_value)" : $" [dbo].[FN_GN_MonthNoToMonthNameMiladi](M.txt_value) ")}
            	,Code = M.txt_value
            	,AvgMinutes = ISNULL(T1.AvgMinutes,0)
            FROM dbo.Fn_ParseText2Table('01,02,03,04,05,06,07,08,09,10,11,12', ',') M
            LEFT JOIN (
            	SELECT MonthCode = {(isPersianDate ? $"SUBSTRING(F.DateF, 6, 2)" : $"RIGHT('0' + CAST(DATEPART(m, F.DateM) AS varchar), 2) ")}
            		,AvgMinutes = SUM(DATEDIFF(MINUTE, Rs.RegDate, C.RegDate)) / COUNT(*)
            	FROM Res_Ordering Rs with(nolock)
            	INNER JOIN Factor F  with(nolock) ON F.Code = Rs.InvoiceSerial
            		AND F.SalMali = Rs.InvoiceFiscalYear
            	INNER JOIN (
            		SELECT DISTINCT InvoiceSerial = Rz.Factor_No
            			,FiscalYear = Rz.SalMali
            			,RegDate = max(C.RegDate)
            		FROM Res_Courier_Transport C with(nolock)
            		INNER JOIN RizFactor Rz with(nolock) ON Rz.Code = C.InvoiceItemCode
            		GROUP BY Rz.SalMali
            			,Rz.Factor_No
            		) C ON C.InvoiceSerial = Rs.InvoiceSerial
            		AND c.FiscalYear = Rs.InvoiceFiscalYear
            	WHERE Type = 3
                   AND F.SalMali = {fiscalYear}
            	GROUP BY {(isPersianDate ? $"SUBSTRING(F.DateF, 6, 2)" : $"RIGHT('0' + CAST(DATEPART(m, F.DateM) AS varchar), 2) ")}
            	) T1 ON T1.MonthCode = M.txt_value
            """;
            // Twelve rows are returned, and any month with no courier data shows 0 minutes.
            return await _connectionContext.QueryAsync<OrderingTimeDto>(businessQuery);
        }
        /// <summary>
        /// Gives the weekday version of the courier assignment average. It uses the same
        /// DATEFIRST-dependent codes from 1 to 7 and the same truncating integer average.
        /// </summary>
        public async Task<IEnumerable<OrderingTimeDto>> GetAverageCourierAssignTimeByWeekAsync(short fiscalYear)
        {
            // This is the same computation as the monthly courier average, grouped by the weekday
            // of the invoice's DateM.
            string businessQuery = $"""
            SELECT Code = M.txt_value
            	,AvgMinutes = ISNULL(T1.AvgMinutes, 0)
            FROM dbo.Fn_ParseText2Table('1,2,3,4,5,6,7', ',') M
            LEFT JOIN (
            	SELECT DayCode = DATEPART(WEEKDAY, F.DateM)
            		,AvgMinutes = SUM(DATEDIFF(MINUTE, Rs.RegDate, C.RegDate)) / COUNT(*)
            	FROM Res_Ordering Rs
            	INNER JOIN Factor F ON F.Code = Rs.InvoiceSerial
            		AND F.SalMali = Rs.InvoiceFiscalYear
            	INNER JOIN (
            		SELECT DISTINCT InvoiceSerial = Rz.Factor_No
            			,FiscalYear = Rz.SalMali
            			,RegDate = max(C.RegDate)
            		FROM Res_Courier_Transport C
            		INNER JOIN RizFactor Rz ON Rz.Code = C.InvoiceItemCode
            		GROUP BY Rz.SalMali
            			,Rz.Factor_No
            		) C ON C.InvoiceSerial = Rs.InvoiceSerial
            		AND c.FiscalYear = Rs.InvoiceFiscalYear
            	WHERE Type = 3
                   AND F.SalMali = {fiscalYear}
            	GROUP BY DATEPART(WEEKDAY, F.DateM)
            	) T1 ON T1.DayCode = M.txt_value
            """;

            // Seven rows are returned, one per weekday code, with 0 where there is no data.
            return await _connectionContext.QueryAsync<OrderingTimeDto>(businessQuery);
        }
        /// <summary>
        /// Gives the total guest count of the open dine-in orders on a table, and its chair count.
        /// When no order is open, the sum is 0, and the CASE falls back to reading ChairCount
        /// straight from Res_Hall_Table. SUM/COUNT over the joined rows gives the table's chair
        /// count, because every row joins the same table.
        /// </summary>
        public async Task<TableStatusDto?> GetTableStatusAsync(short tableCode)
        {
            // For example, two open orders with 3 and 2 guests on a table of 6 chairs give a
            // ChairCount sum of 12, a COUNT of 2 and 12/2 = 6 chairs, with 5 guests. With no open
            // order, the aggregates over zero rows are NULL. ISNULL turns them into 0, and the
            // subquery then reads the chairs directly. A table stored with 0 chairs also takes
            // that path and still gives 0.
            string sql = $"""
               SELECT ISNULL(SUM(Od.GuestCount), 0) AS GuestCount
               	,CASE 
               		WHEN ISNULL(SUM(hall.ChairCount) / COUNT(*), 0) = 0
               			THEN   ISNULL( (
               					SELECT TOP 1 ChairCount
               					FROM Res_Hall_Table
               					WHERE Code = {tableCode}
               					),0)
               		ELSE ISNULL(SUM(hall.ChairCount) / COUNT(*), 0)
               		END AS ChairCount
               FROM Res_Ordering Od
               INNER JOIN Factor F ON F.Code = Od.InvoiceSerial
               	AND F.SalMali = Od.InvoiceFiscalYear
               INNER JOIN Res_Hall_Table hall ON hall.Code = Od.TableCode
               WHERE F.IsEbtal = 0
               	AND [Type] = 1
               	AND EndDate IS NULL
               	AND StartDate IS NOT NULL
               	AND Od.TableCode = {tableCode}
               """;
            // The aggregate always yields one row, so a TableStatusDto comes back even for an
            // unknown table, with 0 guests and 0 chairs.
            return await _connectionContext.QueryFirstOrDefaultAsync<TableStatusDto>(sql);
        }
        /// <summary>
        /// Returns 0 when no order or hall matches, because ExecuteScalar of no row or a NULL
        /// becomes default(short).
        /// </summary>
        public async Task<short> GetHallCodeByInvoiceSerialAsync(long invoiceSerial, short fiscalYear)
        {
            // A row is returned even when the order has no table or hall, but its Code is then
            // NULL. If several orders share the invoice, only the first value is read.
            string sql = $"""
               SELECT 
                  Hl.Code
               FROM Res_Ordering Od
               LEFT JOIN Res_Hall_Table Tb ON Tb.Code = Od.TableCode
               LEFT JOIN Res_Hall Hl ON Hl.Code = Tb.HallCode
               WHERE Od.InvoiceSerial = {invoiceSerial} AND Od.InvoiceFiscalYear = {fiscalYear}
               """;

            // ExecuteScalar reads the first column of the first row only.
            return await _connectionContext.ExecuteScalarAsync<short>(sql);
        }
        /// <summary>
        /// A null hallCode leaves "HallCode =" with no value in the SQL.
        /// </summary>
        public async Task<bool> HasLinkHallAsync(short? hallCode)
        {
            // Every order that ever used a table of the hall is counted, whatever its state or
            // invoice, so this reports whether the hall is referenced at all.
            string sql = $"""
               SELECT COUNT(*)
               FROM Res_Ordering Rs
               INNER JOIN Res_Hall_Table H ON H.Code = Rs.TableCode
               WHERE H.HallCode =  {hallCode}
               """;
            // COUNT(*) is read as a long and compared with zero, so a single linked order is
            // enough to return true.
            return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
        }
        /// <summary>
        /// Returns up to ten ceremony types, with the most frequent first.
        /// </summary>
        public async Task<IEnumerable<string>> GetMostUsedCeremonyTypeAsync()
        {
            // Only NULL is excluded, so an empty string is counted and returned as its own type.
            // Types with the same count come back in no fixed order.
            string sql = """
               SELECT TOP 10
               	ReserveCeremonyType
               FROM res_ordering
               WHERE ReserveCeremonyType IS NOT NULL
               GROUP BY ReserveCeremonyType
               ORDER BY COUNT(*) DESC
               """;
            // Each returned string is the stored ceremony text as it stands, with no trimming or
            // case folding.
            return await _connectionContext.QueryAsync<string>(sql);
        }
        /// <summary>
        /// Gives a customer's purchase count, total amount and current club group. When an invoice
        /// is given, only invoices dated up to that invoice's DateM are counted. Without one, every
        /// invoice of the customer is counted, and PurchaseDate is the current time.
        /// </summary>
        public async Task<CampaignPurchaseInfoDto?> GetCampaignPurchaseInfo(long customerCode, long? serialFactor = null, short? fiscalYear = null)
        {
            string sql = "";
            // This is the application server's local time. It is kept as PurchaseDate when no
            // invoice is given.
            DateTime purchaseDate = DateTime.Now;
            string dateTimeQuery = "";
            // The cutoff needs both serialFactor and fiscalYear. With a null fiscalYear, @SalMali
            // is NULL, so no invoice matches and the date falls back to its default.
            if (serialFactor != null)
            {
                sql = @"SELECT DateM From Factor WHERE Code=@Code AND SalMali=@SalMali";
                // If no matching invoice exists, this returns default(DateTime), and the cutoff
                // then excludes every invoice.
                purchaseDate = await _connectionContext.QuerySingleOrDefaultAsync<DateTime>(sql, new { Code = serialFactor, SalMali = fiscalYear });
                // The date is formatted with the current culture's ToString(), so SQL Server has
                // to parse that text. A change in culture or in date format on either side changes
                // how the date is read.
                dateTimeQuery = " AND Fa.DateM<=CONVERT(DATETIME,'" + purchaseDate.ToString() + "')";
            }
            // CU takes the customer's open group membership (EndDate IS NULL) with the latest
            // StartDate. The join to RizFactor matches on both Factor_No and SalMali.
            sql = @"SELECT 
    COUNT(DISTINCT Fa.Code) AS PurchaseCount,   
    SUM(ISNULL(Riz.SumMablagh,0) + ISNULL(Riz.MablaghMaliyat,0) + ISNULL(Riz.MablaghAvarez,0)) AS TotalAmount,
    ISNULL(CU.ClubGroupId, 0) AS ClubGroupId
FROM Factor Fa
INNER JOIN RizFactor Riz ON Fa.Code = Riz.Factor_No AND Fa.SalMali = Riz.SalMali
OUTER APPLY (
    SELECT TOP 1 ClubGroupId
    FROM Club_CustomerGroupHistory
    WHERE UserCode = Fa.Code_Tarafh
      AND EndDate IS NULL
    ORDER BY StartDate DESC
) CU
WHERE Fa.Code_Tarafh = @CustomerCode " + dateTimeQuery + @"
GROUP BY CU.ClubGroupId";
            // A customer with no invoices returns no row, so the tuple stays at its default and
            // the result has zero count, zero total and group 0. The grouping by ClubGroupId
            // yields one row at most, because CU gives a single value per customer.
            var purchaseInfo = await _connectionContext.QuerySingleOrDefaultAsync<(long PurchaseCount, long TotalAmount, int ClubGroupId)>(sql, new { CustomerCode = customerCode });
            // TotalAmount adds the amount, tax and toll of every line and subtracts no discount.
            // Lines of 100+9+1 and 50+4.5+0.5 give 165. Canceled invoices are included, because no
            // IsEbtal test is made. PurchaseCount counts distinct serials, so a serial repeated in
            // two fiscal years counts once.
            return new CampaignPurchaseInfoDto()
            {
                PurchaseDate = purchaseDate,
                PurchaseCount = purchaseInfo.PurchaseCount,
                TotalAmount = purchaseInfo.TotalAmount,
                ClubGroupId = purchaseInfo.ClubGroupId,
            };
        }
        /// <summary>
        /// Returns the customer's profile address and every non-empty delivery address from their
        /// invoices, with no duplicates.
        /// </summary>
        public async Task<List<string>> GetDistinctAddress(long customerCode)
        {
            // UNION already removes duplicates across the two sources, and the outer DISTINCT does
            // the same again. Addresses that differ only in spacing are still returned separately.
            // The profile address is read from TarafH, not from the TarafHV view used elsewhere.
            string sql = @"SELECT Distinct AddressTahvilKala FROM (
SELECT Address AS AddressTahvilKala FROM TarafH Where Code=@CustomerCode AND Address IS NOT NULL AND Address!=''
UNION
SELECT Distinct AddressTahvilKala 
From Factor Where Code_Tarafh=@CustomerCode AND AddressTahvilKala IS NOT NULL AND AddressTahvilKala!=''
)a";
            // The customer code is bound as @CustomerCode and used in both halves of the UNION.
            var result = await _connectionContext.QueryAsync<string>(sql, new { CustomerCode = customerCode });
            // The list comes back in the order the server returns it, and it is empty when the
            // customer has no address.
            return result.ToList();
        }

        /// <summary>
        /// Returns unconfirmed, uncancelled invoices with SaleModelCode 1 for the logged-in user's
        /// current fiscal year. A null date leaves that end of the range open.
        /// </summary>
        public async Task<List<long>> GetPendingOrdersForDelivery(DateTime? startdate, DateTime? endDate)
        {
            // The range compares the order's full RegDate. An endDate at midnight therefore leaves
            // out the orders registered later that same day, and the bound must cover the last
            // moment of the day. Only invoice serials are returned, with no fiscal year, so
            // callers pair them with the current year.
            string sql = @"   SELECT f.Code FROM Res_Ordering od
   INNER JOIN Factor f
   ON f.SalMali = od.InvoiceFiscalYear
   AND f.Code = od.InvoiceSerial 
   WHERE od.InvoiceFiscalYear=@InvoiceFiscalYear  AND 
   (@FromDate IS NULL OR od.RegDate >= @FromDate) AND
   (@ToDate IS NULL OR od.RegDate <= @ToDate) AND Gatee=0 AND f.IsEbtal=0 AND f.SaleModelCode=1   ";

            // LoginInfo is read straight here, unlike InsertLogAsync, which checks it for null
            // first.
            var result = await _connectionContext.QueryAsync<long>(sql, new { FromDate = startdate, ToDate = endDate, InvoiceFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1) });
            // The serials come back in the server's row order.
            return result.ToList();
        }

        /// <summary>
        /// Returns today's and yesterday's average table-occupied minutes and the growth between
        /// them, each rounded to one decimal place. A growth of 0 is returned both when the two
        /// days are equal and when yesterday has no average, because a NULL growth becomes 0.
        /// </summary>
        public async Task<Tuple<double, double, double>> AvgTableOccupiedMinutes()
        {
            // Each stay is clipped to the day's bounds before its minutes are counted. For
            // example, a stay from 23:30 yesterday to 00:45 today adds 45 minutes to today and 30
            // minutes to yesterday. Rows with a NULL EndDate fail the "EndDate >" test and are
            // left out, so open stays never count.
            string sql = @"   DECLARE @TodayStart DATETIME = CAST(GETDATE() AS DATE);
   DECLARE @TodayEnd   DATETIME = DATEADD(DAY, 1, @TodayStart);
   
   DECLARE @YesterdayStart DATETIME = DATEADD(DAY, -1, @TodayStart);
   DECLARE @YesterdayEnd   DATETIME = @TodayStart;
   
   WITH TodayData AS (
       SELECT 
           AVG(DATEDIFF(MINUTE, 
               CASE WHEN StartDate < @TodayStart THEN @TodayStart ELSE StartDate END,
               CASE WHEN EndDate > @TodayEnd THEN @TodayEnd ELSE EndDate END
           )) AS AvgToday
       FROM Factor
       INNER JOIN Res_Ordering 
           ON Res_Ordering.InvoiceSerial = Factor.Code
           AND Res_Ordering.InvoiceFiscalYear = Factor.SalMali
       WHERE SaleModelCode = 2 
         AND IsReserve = 0
         AND StartDate < @TodayEnd
         AND EndDate > @TodayStart
   ),
   YesterdayData AS (
       SELECT 
           AVG(DATEDIFF(MINUTE, 
               CASE WHEN StartDate < @YesterdayStart THEN @YesterdayStart ELSE StartDate END,
               CASE WHEN EndDate > @YesterdayEnd THEN @YesterdayEnd ELSE EndDate END
           )) AS AvgYesterday
       FROM Factor
       INNER JOIN Res_Ordering 
           ON Res_Ordering.InvoiceSerial = Factor.Code
           AND Res_Ordering.InvoiceFiscalYear = Factor.SalMali
       WHERE SaleModelCode = 2 
         AND IsReserve = 0
         AND StartDate < @YesterdayEnd
         AND EndDate > @YesterdayStart
   )
   SELECT 
       ISNULL(AvgToday, 0) AS AvgTodayMinutes,
       ISNULL(AvgYesterday, 0) AS AvgYesterdayMinutes,
       CASE 
           WHEN AvgYesterday IS NULL OR AvgYesterday = 0 THEN NULL
           ELSE ((CAST(AvgToday AS FLOAT) - AvgYesterday) / AvgYesterday) * 100
       END AS GrowthPercent
   FROM TodayData, YesterdayData; ";

            // The tuple is bound by position, so its three fields must keep the order of the
            // SELECT columns. GrowthPercent is nullable because the SQL returns NULL when
            // yesterday has no average or an average of zero.
            var result = await _connectionContext.QueryFirstAsync<(double AvgTodayMinutes, double AvgYesterdayMinutes, double? GrowthPercent)>(sql);
            // SQL AVG over integer DATEDIFF values is an integer average, so stays of 30 and 45
            // minutes give 37, not 37.5. Only SaleModelCode 2 with IsReserve 0 counts, and a NULL
            // IsReserve fails that test. Growth compares the two days: 66 today against 60
            // yesterday gives (66−60)/60×100 = 10. Math.Round uses round-half-to-even by default,
            // so 12.25 becomes 12.2.
            return new Tuple<double, double, double>(Math.Round(result.AvgTodayMinutes, 1), Math.Round(result.AvgYesterdayMinutes, 1), Math.Round(result.GrowthPercent ?? 0, 1));
        }
        /// <summary>
        /// Returns 0 when the invoice does not exist.
        /// </summary>
        public async Task<long> GetInsertedUser(long serial, short fiscalYear)
        {
            // This is the code of the user who registered the invoice, which is identified by its
            // serial and fiscal year.
            string sql = @" SELECT CodeUserInsert         	
FROM Factor
WHERE Code=@Code AND SalMali=@SalMali         ";

            // QuerySingleOrDefault throws if more than one invoice row matches the pair.
            return await _connectionContext.QuerySingleOrDefaultAsync<long>(sql, new { Code = serial, SalMali = fiscalYear });
        }
        /// <summary>
        /// Writes a general log entry with fixed operation labels. A missing login is logged as
        /// user 0.
        /// </summary>
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // The login info comes from the token helper on every call, so it reflects the current
            // request.
            var loginInfo = _tokenHelper.LoginInfo;
            // A null login becomes user 0. Otherwise ToInt converts UserCode with −1 as its
            // fallback argument.
            int userCode = loginInfo == null ? 0 : loginInfo.UserCode.ToInt(-1);

            // These fixed labels are stored as they stand. Anything that searches the log by them
            // must use the same text.
            await InsertGeneralLogAsync(description, operationName, userCode, keyValue, "انصراف", "انصراف از ثبت فاکتور", "");
        }

        /// <summary>
        /// Customers whose restaurant invoices (not canceled) are not settled in full, each with
        /// how many such invoices they have and what remains owed on them.
        /// </summary>
        public async Task<ResultSet<DebitCustomerDto>> GetAllDebitCustomersAsync(FilterModel filter)
        {
            // Each inner row is one unpaid order-invoice pair, so an invoice linked to two orders
            // is counted twice. MAX picks one name and one mobile number per customer. For
            // example, invoices with 300 and 200 remaining give an InvoiceCount of 2 and a
            // DebitAmount of 500. RemainedAmount here subtracts neither rounding nor prepayment,
            // unlike the order lists.
            var sql = $"""
            SELECT 
               CustomerCode,
               CustomerName = MAX(CustomerName),
               MobileNo = MAX(MobileNo),
               InvoiceCount = COUNT(*),
               DebitAmount = SUM(RemainedAmount)
            FROM ({GetUnPaidFactorSql()}) U
            GROUP BY CustomerCode
            """;

            // A null Sort falls back to the largest debt first, while an empty string is passed on
            // unchanged.
            return await GetAllAsync<DebitCustomerDto>(sql, filter.Filter, filter.PageNo, filter.Sort ?? "DebitAmount DESC");
        }

        /// <summary>
        /// Restaurant invoices (not canceled) whose settlements do not cover their total; a null
        /// customerCode lists those of every customer.
        /// </summary>
        public async Task<ResultSet<UnPaidFactorDto>> GetAllUnpainFactors(FilterModel filter, long? customerCode)
        {
            // The column set is whatever GetUnPaidFactorSql selects, so adding a column there
            // changes the mapping onto UnPaidFactorDto.
            var sql = $"""
            SELECT * 
            FROM ({GetUnPaidFactorSql()}) U
            WHERE 1=1
               {(customerCode.HasValue ? "AND CustomerCode = @CustomerCode" : "")}
            """;

            // The CustomerCode parameter is always passed and is used only when the condition
            // above adds it. A null Sort lists the newest invoices first. For example, a total of
            // 1000 with 900 settled is listed with 100 remaining, even if it has a rounding of 50.
            return await GetAllAsync<UnPaidFactorDto>(sql, filter.Filter, filter.PageNo, filter.Sort ?? "InvoiceDate DESC", null, new { CustomerCode = customerCode });
        }

        /// <summary>
        /// Settlements are the Sl_payInfo rows of the invoice other than type 4, as in the order
        /// lists; the total is the invoice's net price from V_An_SanadPrice.
        /// </summary>
        private static string GetUnPaidFactorSql() => """
            SELECT 
               InvoiceSerial = F.Code,
               FiscalYear = F.SalMali,
               InvoiceNumber = F.Id,
               InvoiceDate = F.DateM,
               CustomerCode = F.Code_Tarafh,
               CustomerName = Th.FullNameFamil,
               Th.MobileNo,
               TotalPrice = ISNULL(Fc.TotalPrice,0),
               SettleAmount = ISNULL(Ts.SettleAmount,0),
               RemainedAmount = ISNULL(Fc.TotalPrice,0) - ISNULL(Ts.SettleAmount,0)
            FROM Res_Ordering Od
            INNER JOIN Factor F ON F.Code = Od.InvoiceSerial AND F.SalMali = Od.InvoiceFiscalYear
            INNER JOIN TarafHV Th ON Th.Code = F.Code_Tarafh
            LEFT JOIN V_An_SanadPrice Fc ON Fc.FC_Code = Od.InvoiceSerial AND Fc.SalMali = Od.InvoiceFiscalYear
            LEFT JOIN (
               SELECT
                   SettleAmount = SUM(Mablagh),
                   InvoiceSerial = CodeSanad,
                   FiscalYear = SalMali
               FROM Sl_payInfo
               WHERE CodeNoeePardakht != 4
               GROUP By CodeSanad,SalMali
            ) Ts ON Ts.InvoiceSerial = Od.InvoiceSerial AND Ts.FiscalYear = Od.InvoiceFiscalYear
            WHERE F.IsEbtal = 0
               AND ISNULL(Fc.TotalPrice,0) > ISNULL(Ts.SettleAmount,0)
            """;
    }
}
