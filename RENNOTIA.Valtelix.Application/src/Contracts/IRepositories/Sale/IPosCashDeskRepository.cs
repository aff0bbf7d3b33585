/*
 * Declares storage for point-of-sale cash desk sessions. It covers inserting a ShopCashDesk, paged
 * and single reads, lookup of the current desk and of all open desks as lite DTOs, store link
 * checks and closing a desk.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.PosCashDesk;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

public interface IPosCashDeskRepository
{
    Task InsertAsync(ShopCashDesk entity);

    Task<ResultSet<PosCashDeskDto>> GetAllAsync(
        int? userCode
        , bool? isClosed = null
        , string? filter = null
        , string? sort = null
        , int pageNo = 0);

    Task<PosCashDeskDto> GetAsync(long code);
    /// <summary>
    /// Takes no arguments and may return null, so callers must handle the case of no current desk.
    /// </summary>
    Task<PosCashDeskLiteDto?> GetCurrentAsync();
    Task<bool> HasLinkStoreAsync(long storeCode);

    Task<IEnumerable<PosCashDeskLiteDto>> GetOpenCashDesksAsync();

    /// <summary>
    /// Closes the desk at closeDate, naming the treasury cash desk it is settled into.
    /// </summary>
    Task CloseAsync(long code, long cashDeskCode, DateTime closeDate);
}
