/*
 * Declares batch storage for product price lists. Insert and update take whole collections, and
 * deletion is by product with an optional set of property codes. GetDefaultPriceAsync resolves one
 * decimal price from a product, an optional property and a unit.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale
{
    public interface IPriceListRepository
    {
        Task InsertAsync(IEnumerable<PriceList> entity);
        Task UpdateAsync(IEnumerable<PriceList> entity);
        /// <summary>
        /// Get product price list
        /// </summary>
        /// <param name="filter">filter "[PriceListTypeCode] IN (1, 2)"</param>
        Task<ResultSet<PriceListDto>> GetAllAsync(long? productCode = null, string? filter = null,
            string? sort = null, int pageNo = -1);
        Task DeleteByProductAsync(long productCode, IEnumerable<long>? propertiesCode = null);
        Task<decimal> GetDefaultPriceAsync(long productCode, long? productPropertyCode, long unitCode);
    }
}
