/*
 * Declares a single paged read of SaleInfoDto rows, with optional filter and sort strings and a
 * page number that defaults to 0.
 */
using RENNOTIA.Valtelix.Application.DTOs.Dashboard;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IDashboardRepository
{
    Task<ResultSet<SaleInfoDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = 0);
}
