/*
 * Declares storage for shopping centers keyed by short codes. An optional ShoppingCenterType
 * filter narrows both the paged list and the item list, and further members give the highest code,
 * a detail-account link check and an existence check.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ShoppingCenterAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

/// <summary>
/// ShoppingCenter repository
/// </summary>
public interface IShoppingCenterRepository
{
    Task InsertAsync(ShoppingCenter entity);
    Task UpdateAsync(ShoppingCenter entity);
    Task DeleteAsync(short code);
    /// <summary>
    /// Returns a detail DTO, a different type from the rows of GetAllAsync.
    /// </summary>
    Task<ShoppingCenterDetailDto> GetAsync(short code);

    /// <summary>
    /// Unlike GetItemsAsync, this returns ShoppingCenterDto rows and accepts sort and page; pageNo
    /// defaults to 0.
    /// </summary>
    Task<ResultSet<ShoppingCenterDto>> GetAllAsync(ShoppingCenterType? type = null, string? filter = null,
        string? sort = null, int pageNo = 0);
        

    Task<ResultSet<CodeNameModel>> GetItemsAsync(ShoppingCenterType? type = null, string? search = null, string? selectedCode = null);
    Task<short> GetMaxCodeAsync();
    Task<bool> HasLinkDetailAccountAsync(long detailAccountCode);
    Task<bool> IsEntityExistsAsync(short code);
}
