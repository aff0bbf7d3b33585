/*
 * Declares storage for stores: entity insert and update, delete and read by code, and a paged
 * listing and an item lookup that both take a nullable isAllProductCredit flag. Existence checks
 * work by store code or by user code, and log entries use the three-argument description,
 * operation and key form.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.StoreAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IStoreRepository
{
    Task InsertAsync(Store entity);
    Task UpdateAsync(Store entity);
    Task DeleteAsync(long code);
    Task<StoreDto> GetAsync(long code);
    Task<ResultSet<StoresDto>> GetAllAsync(bool? isAllProductCredit, StoreType? storeType, string? filter = null, string? sort = null, int pageNo = 0);
    /// <summary>
    /// The item lookup can also be narrowed by product code.
    /// </summary>
    Task<ResultSet<StoreItemDto>> GetItemsAsync(bool? isAllProductCredit, long? productCode = null, string? search = null, string? selectedCode = null, int? pageNo = null);
    Task<bool> IsEntityExistsAsync(long code);
    Task<bool> IsEntityExistsForUserAsync(int userCode, string databaseName = "");
    Task<long> GetShopStoreCodeAsync();
    Task<bool> HasLinkDetailAccountAsync(long detailAccountCode);
    Task<long> GetTopAsync();
    /// <summary>
    /// Uses the same three-argument log form as the treasury document and product repositories.
    /// </summary>
    Task InsertLogAsync(string description, string operationName, string keyValue);
}
