/*
 * Declares one lookup that returns CodeNameModel pages for finance department groups, with
 * optional search, selected code and sort strings.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IFinanceDepartmentGroupRepository
{
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, string? sort = null);
}
