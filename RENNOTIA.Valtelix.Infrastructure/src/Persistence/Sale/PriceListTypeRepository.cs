/*
 * Reads the code and name of each price-list type from Sl_PriceListType through the base
 * GetAllAsync, with no filter and page 0.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale
{
   internal sealed class PriceListTypeRepository : GenericRepository, IPriceListTypeRepository
   {
      public PriceListTypeRepository(IConnectionContext connectionContext) : base(connectionContext)
      {
      }

      public async Task<ResultSet<PriceListTypeItemDto>?> GetItemsAsync()
      {
         string sql = @"SELECT Code,Name FROM Sl_PriceListType";
         return await GetAllAsync<PriceListTypeItemDto>(sql, null, 0);
      }
   }
}
