/*
 * Shop banner contract: list all banners, create one and get back its long code, update one, and
 * delete either one banner by code or all of them.
 */
using RENNOTIA.Valtelix.Domain.Entities.EShop.Banner;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.EShop
{
    public interface IEShopBannerRepository
    {
        Task<List<Banner>> GetAllAsync();
        Task<long> CreateAsync(CreateBannerRequest request);
        Task UpdateAsync(UpdateBannerRequest request);
        Task DeleteAllAsync();
        Task DeleteAsync(long code);
    }
}
