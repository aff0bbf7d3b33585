/*
 * Declares the storage contract for point-of-sale records keyed by a short code. Inserts and
 * updates take the domain PointOfSale entity, and reads return DTOs. InsertLogAsync records an
 * operation name and description against a key value passed as a string.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant
{
    public interface IPointOfSaleRepository
    {
        Task InsertAsync(PointOfSale entity);

        Task UpdateAsync(PointOfSale entity);

        Task DeleteAsync(short code);

        Task<PointOfSaleDto> GetAsync(short code);

        /// <summary>
        /// The paged list returns the lighter PointOfSaleHeaderDto, not the PointOfSaleDto from
        /// GetAsync, and pageNo defaults to 0.
        /// </summary>
        Task<ResultSet<PointOfSaleHeaderDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = 0);

        Task<ResultSet<ShortCodeNameDto>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null);

        Task InsertLogAsync(string description, string operationName, string keyValue);
    }
}
