/*
 * Declares the storage contract for user tasks. Writes take a UserTask entity or an int code, and
 * single reads return a UserTaskDto. Lists come wrapped in a ResultSet. Separate scheduling
 * members list the scheduled tasks and record execution times against a task code.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.UserTaskAggregate;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IUserTaskRepository
{
    Task InsertAsync(UserTask entity);

    Task UpdateAsync(UserTask entity);

    Task UpdateStateAsync(int code, bool isActive);

    Task DeleteAsync(int code);

    Task<UserTaskDto> GetAsync(int code);

    Task<ResultSet<UserTaskDto>> GetAllAsync(UserTaskTriggerType? triggerType = null, int? eventUserCode = null, string filter = null, string sort = null, int pageNo = -1, string database = null);

    Task<long> GetAlarmCodeAsync(int code);

    Task<ResultSet<ScheduledUserTaskDto>> GetAllScheduledUserTaskAsync();

    /// <summary>
    /// Takes the last execution date and time as strings and a nullable minute count, with the
    /// task's int code passed last.
    /// </summary>
    Task UpdateNextExecutionAsync(string lastExecutionDate, string lastExecutionTime, int? nextExecutionMinutesCount, int code);
    Task<bool> IsActiveEntityExistsAsync(UserTaskTriggerType triggerType, int eventUserCode);
}
