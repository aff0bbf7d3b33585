/*
 * Alarm contract: insert, update and delete by long code, a nullable single read, a paged list
 * limited to the given codes with optional filter and sort, and an expire operation by code.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Alarm;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
  public interface IAlarmRepository
  {
    Task InsertAsync(Alarm entity);
    Task UpdateAsync(Alarm entity);
    Task DeleteAsync(long code);

    Task<AlarmDto?> GetAsync(long code);
    Task<ResultSet<AlarmDto>> GetAllAsync(IEnumerable<long> codes, string? filter = null, string? sort = null, int pageNo = -1);
    Task ExpireAsync(long code);
  }
}
