/*
 * Declares storage for sale models keyed by short codes. It covers insert, update and delete, two
 * usage checks, two single reads that return the same DTO type, and a paged list that can be
 * narrowed by module. Per-user lookups return either bare codes or header rows.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

/// <summary>
/// Sale model repository
/// </summary>
public interface ISaleModelRepository
{
    Task InsertAsync(SaleModel entity);
    Task UpdateAsync(SaleModel entity);
    Task DeleteAsync(short code);
    Task<bool> IsUsedAsync(short code);
    Task<bool> IsUsedInFactorAsync(short code);
    Task<SaleModelDto> GetAsync(short code);
    Task<SaleModelDto> GetSaleModelAsync(short code);
    /// <summary>
    /// module defaults to null, and pageNo to -1 rather than the 0 used by several sibling lists.
    /// </summary>
    Task<ResultSet<SaleModelHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1, ValtelixModule? module = default);

    Task<IEnumerable<short>> GetValidByUserAsync(int userCode);
    Task<IEnumerable<SaleModelHeaderDto>> GetValidSaleModelByUserAsync(int userCode);
}
