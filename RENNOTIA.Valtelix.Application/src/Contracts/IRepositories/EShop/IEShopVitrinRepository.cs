/*
 * Vitrin contract for the shop: create, read, update and delete by long code, read a vitrin's
 * details, and link or unlink products, with selected and unselected products paged by grid
 * request. Create and update take the Vitrin entity itself rather than a request type.
 */
using RENNOTIA.Valtelix.Domain.Entities.EShop;
using RENNOTIA.Valtelix.Domain.Entities.EShop.Vitrin;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.EShop
{
    public interface IEShopVitrinRepository
    {
        Task<List<Vitrin>> GetAllAsync();
        Task<Vitrin> GetByIdAsync(long code);
        Task<List<VitrinDetail>> GetDetailsAsync(long vitrineCode);
        Task<long> CreateAsync(Vitrin request);
        Task UpdateAsync(Vitrin request);
        Task DeleteAsync(long code);
        Task AddProductAsync(AddVitrinProductRequest request);
        Task RemoveProductAsync(RemoveVitrinProductRequest request);
        Task<EShopPagedResult<EShopProduct>> GetSelectedProductsAsync(long vitrineCode, EShopGridRequest request);
        Task<EShopPagedResult<EShopProduct>> GetUnselectedProductsAsync(long vitrineCode, EShopGridRequest request);
        /// <summary>
        /// The active flag and the order are set by code alone, without a full update.
        /// </summary>
        Task UpdateActiveStatusAsync(long code, bool isActive);
        Task UpdateOrderAsync(long code, int order);
    }
}
