/*
 * Lists every price list type as Code and Name pairs from Sl_PriceListType. The unfiltered query
 * goes to the inherited generic GetAllAsync with a null filter and page 0.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class PriceListTypeRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext),
   IPriceListTypeRepository
{
   public async Task<ResultSet<PriceListTypeItemDto>> GetItemsAsync()
   {
      string sql = "SELECT Code,Name FROM Sl_PriceListType";
      return await this.GetAllAsync<PriceListTypeItemDto>(sql, null, 0);
   }
}
