/*
 * Supplies a code-and-name list for combo boxes from Gn_TaxKalaType in the ValtelixPlusExtDbApp
 * database, renaming ID and title to Code and Name. Search and selection become filter and sort,
 * and the inherited GetAllAsync applies them to a single page.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Receipt;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Common.Extensions.Configurations;
using RENNOTIA.Valtelix.Common.Helpers;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Enums.Sale.Receipt;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Barcode;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Tag;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class FinanceDepartmentGroupRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IFinanceDepartmentGroupRepository
{
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, string? sort =  null)
    {
        // The sort argument is replaced by the order built from selectedCode before use. search
        // becomes the filter, and both are applied by GetAllAsync with page number 1.
        sort = GetSortCombo(selectedCode);
        string filter = GetFilterCombo(search: search);
        string sql = """
                     SELECT Code = ID
                           ,Name = title
                     FROM   ValtelixPlusExtDbApp..Gn_TaxKalaType
                     """;

        return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
    }
}
