/*
 * Declares storage for settlement types: insert, update, delete and single read by long code, a
 * paged list, and a CodeNameModel item list driven by a search text and a selected code.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

public interface ISettlementTypeRepository
{
    Task InsertAsync(SettlementType entity);
    Task UpdateAsync(SettlementType entity);
    Task DeleteAsync(long code);
    Task<SettlementTypeDto> GetAsync(long code);
    Task<ResultSet<SettlementTypeDto>> GetAllAsync(string filter = null,
        string sort = null, int pageNo = 0);

    Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null,
        string selectedCode = null);
}
