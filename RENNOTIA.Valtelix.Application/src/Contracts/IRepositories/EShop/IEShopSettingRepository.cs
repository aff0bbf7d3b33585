/*
 * Shop settings contract: a keyless read of one Setting, a full update from a request, and
 * narrower updates of only the privacy text or the two about-us texts.
 */
using RENNOTIA.Valtelix.Domain.Entities.EShop.Setting;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.EShop
{
    public interface IEShopSettingRepository
    {
        Task<Setting> GetAsync();
        Task UpdateAsync(UpdateSettingRequest request);
        Task UpdatePrivacyContextAsync(string context);
        Task UpdateAboutUsContextAsync(string topContext, string bottomContext);
    }
}
