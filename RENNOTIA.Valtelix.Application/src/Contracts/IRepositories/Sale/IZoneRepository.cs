/*
 * Declares storage for zones keyed by long codes, with a paged header list, a CodeNameModel item
 * list and a read of a zone's shipping cost as a decimal.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ZoneAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

/// <summary>
/// Zone repository
/// </summary>
public interface IZoneRepository
{
    Task InsertAsync(Zone entity);
    Task UpdateAsync(Zone entity);
    Task DeleteAsync(long code);
    Task<ZoneDto> GetAsync(long code);
    /// <summary>
    /// The filter and sort strings default to null and pageNo defaults to 0.
    /// </summary>
    Task<ResultSet<ZoneHeaderDto>> GetAllAsync(string filter = null,
        string sort = null, int pageNo = 0);
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null,
        string selectedCode = null);
    Task<decimal> GetShippingCostByZoneAsync(long code);
}
