using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class FinanceDepartmentGroupRepository(IConnectionContext connectionContext)
    : GenericRepository(connectionContext), IFinanceDepartmentGroupRepository
{
    /// <summary>
    /// The caller's sort is overwritten by the selectedCode/Name sort. Search matches ID and title
    /// through their Code and Name aliases. The rows are read from ValtelixPlusExtDbApp.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = default, string? selectedCode = default, string? sort = default)
    {
        sort = GetSortCombo(selectedCode, "Name");
        var filter = GetFilterCombo(search, "Code", "Name");

        var sql = $"""
                   SELECT Code = ID
                         ,Name = title
                   FROM   ValtelixPlusExtDbApp..Gn_TaxKalaType
                   """;

        return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
    }

}
