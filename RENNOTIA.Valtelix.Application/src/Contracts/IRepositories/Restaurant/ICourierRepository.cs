/*
 * Declares storage for couriers keyed by a short code. It also covers courier transport rows tied
 * to invoice items. Couriers can be read by code or by correspondent code. Paged transport lists,
 * a remaining amount per correspondent and fiscal year, and checks on assigned orders work against
 * the correspondent code.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;

public interface ICourierRepository
{
    Task InsertAsync(Courier entity);

    Task InsertOrderingAsync(Courier_Transport entity);

    /// <summary>
    /// courierCorrespondentCode defaults to null, while the invoice item code is always required.
    /// </summary>
    Task DeleteOrderingAsync(long invoiceItemCode, long? courierCorrespondentCode = null);

    Task UpdateAsync(Courier entity);

    Task DeleteAsync(short code);

    Task<CourierDto> GetAsync(short code);

    Task<CourierDto> GetByCorrespondentCodeAsync(long correspondentCode);

    Task<ResultSet<CourierDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1);

    Task<ResultSet<CourierItemDto>> GetItemsAsync(short fiscalYear, DateTime? date = null, string search = null, string selectedCode = null);

    /// <summary>
    /// The correspondent code is required. The settle, date and hour filters are nullable but
    /// positional, and hours are passed as strings.
    /// </summary>
    Task<ResultSet<CourierTransportDto>> GetAllTransportsAsync(long courierCorrespondentCode, bool? isSettle, DateTime? fromDate, DateTime? toDate, string fromHour, string toHour, string filter = null, string sort = null, int pageNo = -1);

    Task<decimal> GetRemainedAmountAsync(long courierCorrespondentCode, short fiscalYear);

    Task<bool> IsAssignOrderingAsync(long invoiceSerial, short fiscalyear);

    Task<bool> HasAnyAssignedOrder(long correspondentCode);

    /// <summary>
    /// Both dates default to null, and the result is a plain list of long values.
    /// </summary>
    Task<List<long>> GetUnassignedOrdersAsync(DateTime? startDate = null, DateTime? endDate = null);
}
