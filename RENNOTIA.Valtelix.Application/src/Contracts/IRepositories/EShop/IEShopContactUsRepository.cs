/*
 * Read-only contract for shop contact-us messages: a paged grid query and a lookup of one message
 * by long code.
 */
using RENNOTIA.Valtelix.Domain.Entities.EShop;
using RENNOTIA.Valtelix.Domain.Entities.EShop.ContactUs;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.EShop
{
    public interface IEShopContactUsRepository
    {
        Task<EShopPagedResult<ContactUsModel>> GetPagedAsync(EShopGridRequest request);
        Task<ContactUsModel> GetByIdAsync(long code);
    }
}
