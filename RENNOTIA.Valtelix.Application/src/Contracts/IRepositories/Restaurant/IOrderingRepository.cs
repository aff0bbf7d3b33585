/*
 * Declares storage for restaurant orderings. An ordering is keyed by a long code and also reached
 * through an invoice serial with a fiscal year. Targeted setters change the end date, location,
 * table, tip and invoice serial. Paged lists cover hall, delivery, take-away, reserve and all
 * orders, and a summary read takes the same filters as the all-orders list. Time averages come by
 * month or by week. Table, campaign, address and debt queries complete the set.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;

public interface IOrderingRepository
{
    Task InsertAsync(Ordering entity);

    Task UpdateAsync(Ordering entity);

    /// <summary>
    /// The end date and tip setters identify the ordering by invoice serial and fiscal year, not by
    /// its code.
    /// </summary>
    Task UpdateEndDateAsync(long invoiceSerial, short invoiceFiscalYear);

    /// <summary>
    /// Latitude and longitude are nullable floats.
    /// </summary>
    Task UpdateLocationAsync(long code, float? lat, float? lng);

    Task UpdateTableAsync(long code, short tableCode);

    Task UpdateTipAsync(long invoiceSerial, short invoiceFiscalYear, decimal tipAmount);

    /// <summary>
    /// Sets the invoice serial and fiscal year on the ordering with the given code.
    /// </summary>
    Task UpdateInvoiceSerialAsync(long invoiceSerial, short invoiceFiscalYear, long code);

    Task DeleteAsync(long code);

    Task<ResultSet<HallOrderingDto>> GetAllHallAsync(bool? isServing, short? hallCode, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isSettle, bool? isCanceled, bool? isReserve, string filter, string sort, int pageNo);

    /// <summary>
    /// fiscalYear defaults to 0 when not given.
    /// </summary>
    Task<OrderingDto> GetAsync(long code, short fiscalYear = 0);

    /// <summary>
    /// Both product codes default to null.
    /// </summary>
    Task<OrderingDto> GetByInvoiceSerialAsync(long invoiceSerial, short fiscalYear, long? shippingCostProductCode = null, long? serviceCostProductCode = null);

    Task<OrderingInvoiceDto> GetInvoiceAsync(long invoiceSerial, short fiscalYear);

    /// <summary>
    /// This overload has no zone parameter. The overload below inserts zoneCode just before filter.
    /// </summary>
    Task<ResultSet<DeliveryOrderingDto>> GetAllDeliveryAsync(DateTime? date, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isSettle, bool? isCanceled, bool? isReserve, string filter, string sort, int pageNo);

    /// <summary>
    /// The same list limited to one delivery zone; a null zoneCode lists every zone.
    /// </summary>
    Task<ResultSet<DeliveryOrderingDto>> GetAllDeliveryAsync(DateTime? date, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isSettle, bool? isCanceled, bool? isReserve, int? zoneCode, string filter, string sort, int pageNo);

    Task<ResultSet<TakeAwayOrderingDto>> GetAllTakeAwayAsync(DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isSettle, bool? isReserve, string filter, string sort, int pageNo);

    Task<ResultSet<ReserveOrderingDto>> GetAllReserveAsync(DateTime? fromDate, DateTime? toDate, byte? type, long? invoiceSerial, string filter, string sort, int pageNo);

    /// <summary>
    /// Returns the count as a byte.
    /// </summary>
    Task<byte> GetTableOrderingCount(short tableCode);

    Task<IEnumerable<CodeNameModel>> GetSalePersonelList();

    Task<int> GetNotConfirmedCountAsync(short fiscalYear);

    /// <summary>
    /// Every filter is nullable but positional. Hours travel as strings alongside the dates.
    /// </summary>
    Task<ResultSet<AllOrderDto>> GetAllAsync(long? correspondentCode, long? creatorUserCode, int? AccState, DateTime? date, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isCanceled, string filter, string sort, int pageNo);

    /// <summary>
    /// Takes the same parameter list as GetAllAsync but returns a single summary object instead of
    /// a page.
    /// </summary>
    Task<AllOrderSummeryDto> GetAllSummeryAsync(long? correspondentCode, long? creatorUserCode, int? AccState, DateTime? date, DateTime? fromDate, string fromHour, DateTime? toDate, string toHour, bool? isCanceled, string filter, string sort, int pageNo);

    /// <summary>
    /// isPersianDate defaults to true. The week variants take no such flag.
    /// </summary>
    Task<IEnumerable<OrderingTimeDto>> GetAverageTableTimeByMonthAsync(short fiscalYear, bool isPersianDate = true);

    Task<IEnumerable<OrderingTimeDto>> GetAverageTableTimeByWeekAsync(short fiscalYear);

    Task<IEnumerable<OrderingTimeDto>> GetAverageCourierAssignTimeByMonthAsync(short fiscalYear, bool isPersianDate = true);

    Task<IEnumerable<OrderingTimeDto>> GetAverageCourierAssignTimeByWeekAsync(short fiscalYear);

    Task<TableStatusDto> GetTableStatusAsync(short tableCode);

    Task<short> GetHallCodeByInvoiceSerialAsync(long invoiceSerial, short fiscalYear);

    Task<bool> HasLinkHallAsync(short? hallCode);

    Task<IEnumerable<string>> GetMostUsedCeremonyTypeAsync();
    /// <summary>
    /// serialFactor and fiscalYear default to null, so only the customer code is required.
    /// </summary>
    Task<CampaignPurchaseInfoDto> GetCampaignPurchaseInfo(long customerCode, long? serialFactor = null, short? fiscalYear = null);

    Task<List<string>> GetDistinctAddress(long customerCode);

    Task<List<long>> GetPendingOrdersForDelivery(DateTime? startdate, DateTime? endDate);
    /// <summary>
    /// Takes no parameters and returns three doubles in one tuple.
    /// </summary>
    Task<Tuple<double, double, double>> AvgTableOccupiedMinutes();
    /// <summary>
    /// Looks up by serial and fiscal year and returns a long.
    /// </summary>
    Task<long> GetInsertedUser(long serial, short fiscalYear);

    /// <summary>
    /// One page of customers who owe money; only Filter, Sort and PageNo of the model are read.
    /// </summary>
    Task<ResultSet<DebitCustomerDto>> GetAllDebitCustomersAsync(FilterModel filter);
    /// <summary>
    /// One page of unpaid invoices; a null customerCode lists those of every customer.
    /// </summary>
    Task<ResultSet<UnPaidFactorDto>> GetAllUnpainFactors(FilterModel filter, long? customerCode);
}
