/*
 * Declares persistence for Pos records and their PosLog history. The entity is written through
 * insert and update, log entries are added separately through InsertLogAsync, and logs are read
 * back per Pos code as a ResultSet page. Item lookups return CodeNameModel pages, with a second
 * variant that also involves banks.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;

public interface IPosRepository
{
    Task InsertAsync(Pos entity);
    Task InsertLogAsync(PosLog entity);
    Task UpdateAsync(Pos entity);
    Task DeleteAsync(long code);
    Task<PosDto> GetAsync(long code);
    Task<ResultSet<PosDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<ResultSet<PosLogDto>> GetAllLogAsync(long code, string? filter = null, string? sort = null, int pageNo = -1);
    /// <summary>
    /// Both item lookups default to page 1, while the list methods default to -1.
    /// </summary>
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, int? pageNo = 1);
    Task<ResultSet<CodeNameModel>> GetItemsWithBankAsync(string? search = null, string? selectedCode = null, int? pageNo = 1);
    Task<bool> HasLinkBankAccountAsync(long bankCode);
    Task<bool> IsEntityExistsAsync(long code);
}
