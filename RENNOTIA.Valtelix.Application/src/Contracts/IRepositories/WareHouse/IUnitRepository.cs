/*
 * Persists store units and reads them back. Writes take the Unit entity, while reads return
 * UnitDto, UnitItemsDto or code-name pairs, all keyed by a long code. List reads return ResultSet
 * pages built from filter, sort and page number, or from product, search and selected code.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Unit = RENNOTIA.Valtelix.Domain.Entities.Store.Unit;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IUnitRepository
{
    Task InsertAsync(Unit entity);
    Task UpdateAsync(Unit entity);
    Task DeleteAsync(long code);

    Task<UnitDto> GetAsync(long code);
    Task<ResultSet<UnitDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = 0);
    Task<ResultSet<UnitItemsDto>> GetItemsAsync(long? productCode = null, string search = null, string selectedCode = null, string sort = null);
    Task<IEnumerable<CodeNameModel>> GetMultipleAsync(params long[] code);

    Task<bool> IsNameExistsAsync(string name, long? code = null);
    Task<bool> CheckCodeExistsAsync(long code);
    Task<IEnumerable<CodeNameModel>> GetTaxEquivalents();
}
