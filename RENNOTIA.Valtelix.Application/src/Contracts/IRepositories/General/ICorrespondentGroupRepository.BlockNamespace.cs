/*
 * Correspondent group contract: create, read, update and delete by long code, with a detail DTO
 * for single reads and a separate DTO for paged lists. It also has code-name item lookups by
 * search text or selected code, and log writes made of a description, an operation and a key.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
    public interface ICorrespondentGroupRepository
  {
    Task InsertAsync(CorrespondentGroup entity);
    Task UpdateAsync(CorrespondentGroup entity);
    Task DeleteAsync(long code);
    Task<CorrespondentGroupDetailDto?> GetAsync(long code);
    Task<ResultSet<CorrespondentGroupDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<ResultSet<Models.CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null);
    Task InsertLogAsync(string description, string operationName, string keyValue);
  }
}
