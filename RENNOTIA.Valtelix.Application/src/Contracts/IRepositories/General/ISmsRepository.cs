/*
 * Declares SMS insert with an optional database name, an update, deletion of many codes in one
 * call, and a paged list filtered by state.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Enums.General.Sms;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.SmsCenter;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface ISmsRepository
{
    Task InsertAsync(Sms entity, string? database = null);
    Task DeleteAsync(IEnumerable<long> codes);
    Task UpdateAsync(Sms entity);
    /// <summary>
    /// state has no default, so callers must pass it even when it is null.
    /// </summary>
    Task<ResultSet<SmsDto>> GetAllAsync(
        SmsState? state,
        string? filter = null,
        string? sort = null,
        int pageNo = -1);
}
