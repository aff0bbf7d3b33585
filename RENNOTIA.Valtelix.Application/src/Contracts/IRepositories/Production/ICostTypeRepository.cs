/*
 * Declares storage for production cost types keyed by long codes. It covers entity writes, single
 * and paged DTO reads, a code-name item list and a log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;

public interface ICostTypeRepository
{
    Task InsertAsync(CostType entity);

    Task UpdateAsync(CostType entity);

    Task DeleteAsync(long code);

    Task<CostTypeDto> GetAsync(long code);

    Task<ResultSet<CostTypeDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1);

    /// <summary>
    /// Unlike GetAllAsync, pageNo here is nullable and defaults to 1, and selectedCode is passed as
    /// a string.
    /// </summary>
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null, string selectedCode = null, int? pageNo = 1);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
