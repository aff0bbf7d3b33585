/*
 * Exposes sale info records as a filtered, sorted and paged result set by passing every argument
 * to GenericRepository, with no SQL of its own.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.Base;
using RENNOTIA.Valtelix.Application.DTOs.Dashboard;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class DashboardRepository : GenericRepository, IDashboardRepository
{
    public DashboardRepository(IConnectionContext connectionContext) : base(connectionContext) { }

    public async Task<ResultSet<SaleInfoDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Unlike AlarmRepository, sort gets no default here and null is passed on unchanged.
        return await base.GetAllAsync<SaleInfoDto>(filter, sort, pageNo);
    }
}
