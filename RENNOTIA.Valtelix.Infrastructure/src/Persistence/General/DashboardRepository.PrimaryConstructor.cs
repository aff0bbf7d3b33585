/*
 * Returns dashboard sale data by passing filter, sort and page number straight to the base
 * GetAllAsync, with results typed as SaleInfoDto.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.Dashboard;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class DashboardRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IDashboardRepository
{
    
    public async Task<ResultSet<SaleInfoDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1)
    {
 
        return await GetAllAsync<SaleInfoDto>(filter, sort, pageNo);
    }
}
