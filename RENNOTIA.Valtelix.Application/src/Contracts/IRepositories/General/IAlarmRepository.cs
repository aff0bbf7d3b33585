/*
 * Declares insert, update, delete, read and expire operations for alarms, each keyed by a long
 * code.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Alarm;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IAlarmRepository
{
    Task InsertAsync(Alarm entity);
    Task UpdateAsync(Alarm entity);
    Task DeleteAsync(long code);
    Task<AlarmDto?> GetAsync(long code);
    /// <summary>
    /// The paged read takes an explicit set of codes, and pageNo defaults to -1.
    /// </summary>
    Task<ResultSet<AlarmDto>> GetAllAsync(IEnumerable<long> codes, string? filter = null, string? sort = null, int pageNo = -1);
    Task ExpireAsync(long code);
}
