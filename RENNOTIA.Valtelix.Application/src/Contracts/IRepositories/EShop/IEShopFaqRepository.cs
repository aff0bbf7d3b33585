/*
 * Shop FAQ contract: a paged grid listing, a lookup by long code, a create that returns the new
 * code, an update from a request, and a delete by code.
 */
using RENNOTIA.Valtelix.Domain.Entities.EShop;
using RENNOTIA.Valtelix.Domain.Entities.EShop.Faq;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.EShop
{
    public interface IEShopFaqRepository
    {
        Task<EShopPagedResult<FaqModel>> GetPagedAsync(EShopGridRequest request);
        Task<FaqModel> GetByIdAsync(long code);
        Task<long> CreateAsync(CreateFaqRequest request);
        Task UpdateAsync(UpdateFaqRequest request);
        Task DeleteAsync(long code);
    }
}
