/*
 * Declares the insert of a ShopSettlement and its delete, keyed by serial together with fiscal
 * year.
 */
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale
{
    public interface IShopSettlementRepository
    {
        Task InsertAsync(ShopSettlement entity);
        Task DeleteAsync(long serial, short fiscalYear);
    }
}
