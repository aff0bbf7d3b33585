/*
 * Declares storage for product groups, held as Kala_Grp entities that form a tree through parent
 * codes. InsertAsync returns a long, and GetAllAsync takes the whole GetAllProductGroupQuery
 * request rather than separate filters. Most members are boolean checks: duplicate name or id
 * under a parent, existence of a code or parent, products linked to a parent, tree level, and sub
 * groups.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IProductGroupRepository
{
    Task<long> InsertAsync(Kala_Grp entity);
    Task UpdateAsync(Kala_Grp entity);
    Task DeleteAsync(long code);
    Task<IEnumerable<ProductGroupDto>> GetAllAsync(GetAllProductGroupQuery request);
    Task<ResultSet<ProductGroupItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null);
    Task<ProductGroupDto> GetAsync(long code);
    Task<long> GetMaxCodeAsync();
    Task<long?> GetParentCodeAsync(long code);
    /// <summary>
    /// parentCode is required here but optional in CheckDuplicateIdAsync; both take an optional
    /// code.
    /// </summary>
    Task<bool> CheckDuplicateNameAsync(string name, long? parentCode, long? code = null);
    Task<bool> CheckDuplicateIdAsync(string id, long? parentCode = null, long? code = null);
    Task<bool> CheckCodeExistsAsync(long code);
    Task<bool> CheckParentExistsAsync(long parentCode);
    Task<bool> CheckParentLinkedProductAsync(long parentCode);
    Task<bool> CheckTreeLevelAsync(long parentCode);
    Task<bool> CheckSubGroupAsync(long code);
}
