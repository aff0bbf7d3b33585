/*
 * Flattened view of one scheduled task: the action with its report code and parameters, repeat
 * settings, SMS template and destination contact, and timing fields for execution every and before
 * or after. It also holds the cycle with weekdays as a string, start and end as local date-time
 * strings, and the last run with the minutes until the next.
 */
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.DTOs.General.UserTask;

public sealed class ScheduledUserTaskDto
{
    public int Code { get; set; }

    public UserTaskActionType ActionType { get; set; }

    // for report
    public string ReportCode { get; set; }
    public string ReportParameters { get; set; }

    public short? RepeatTime { get; set; }
    public short? RepeatValue { get; set; }
    public UserTaskSendType SendType { get; set; }

    public long SmsTemplateCode { get; set; }

    // Message to destination correspondent
    public long? DestinationCorrespondentCode { get; set; }
    public string DestinationCorrespondentMobile { get; set; }
    public string DestinationCorrespondentEmail { get; set; }
    public string MessageTemplate { get; set; }

    public short ExecutionEvery { get; set; }
    public UserTaskActionTypeMessage Type { get; set; }
    public short ValueType { get; set; }
    public TimeUnit TimeType { get; set; }
    public TimeState BeforeAfterType { get; set; }

    public CycleType CycleType { get; set; }
    public string WeekDaysStr { get; set; }
    public string StartDateTimeLocal { get; set; }
    public string EndDateTimeLocal { get; set; }
    public string LastExecutionDateTimeLocal { get; set; }
    public int NextExecutionMinutesCount { get; set; }
    /// <summary>
    /// Conditions use the shape of UserTaskConditionNewParamDto, including its LogicalOperator
    /// default of And.
    /// </summary>
    public IEnumerable<UserTaskConditionNewDto> Conditions { get; set; }
}
