/*
 * Declares correspondent group writes, a detail read by code, a paged list, a code-name lookup and
 * a log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface ICorrespondentGroupRepository
{
    Task InsertAsync(CorrespondentGroup entity);
    Task UpdateAsync(CorrespondentGroup entity);
    Task DeleteAsync(long code);
    /// <summary>
    /// The single read returns a non-nullable detail DTO, while the paged list returns a different
    /// group DTO type.
    /// </summary>
    Task<CorrespondentGroupDetailDto> GetAsync(long code);
    Task<ResultSet<CorrespondentGroupDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null);
    Task InsertLogAsync(string description, string operationName, string keyValue);
}
