/*
 * Declares storage for production requests keyed by a long code. It covers entity writes, a
 * delete, single and paged DTO reads, and a log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;

public interface IRequestRepository
{
    Task InsertAsync(Request entity);

    Task UpdateAsync(Request entity);

    Task DeleteAsync(long code);

    /// <summary>
    /// Unlike the other list reads here, every parameter is required, including filter, sort and
    /// pageNo, and hasRemained is not nullable.
    /// </summary>
    Task<ResultSet<RequestDto>> GetAllAsync(bool hasRemained, long? productCode, long? productPropertyCode, string filter, string sort, int pageNo);

    Task<RequestDto> GetAsync(long code);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
