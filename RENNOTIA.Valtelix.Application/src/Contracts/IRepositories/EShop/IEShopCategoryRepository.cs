/*
 * Shop category contract: create, update and delete categories by long code, attach or detach
 * products, and read the categories as a tree. Product paging takes a grid request, and only the
 * selected-products query is scoped to a category code.
 */
using RENNOTIA.Valtelix.Domain.Entities.EShop;
using RENNOTIA.Valtelix.Domain.Entities.EShop.Category;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.EShop
{
    public interface IEShopCategoryRepository
    {
        Task<long> CreateAsync(CreateCategoryRequest request);
        Task UpdateAsync(UpdateCategoryRequest request);
        Task DeleteAsync(long code);

        Task<EShopPagedResult<PartGroupLinkKalaModel>> GetUnselectedProductsAsync(EShopGridRequest request);
        Task<EShopPagedResult<PartGroupLinkKalaModel>> GetSelectedProductsAsync(long categoryCode, EShopGridRequest request);
        Task AddProductAsync(long categoryCode, long productCode);
        Task RemoveProductAsync(long categoryCode, long productCode);
        Task<List<CategoryTreeItem>> GetTreeAsync();
    }
}
