using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.DTOs.General.UserTask;

/// <summary>
/// Full view of a user task for display and editing.
/// </summary>
public sealed class UserTaskDto
{
    public int Code { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// no mapping for automapper
    /// </summary>
    public UserTaskActionType ActionType { get; set; }
    // for report
    public string ReportCode { get; set; }
    public string ReportParameters { get; set; }

    public string RegDateLocal { get; set; }

    public bool IsActive { get; set; }

    public long SmsTemplateCode { get; set; }

    /// <summary>
    /// The name is based on <see cref="ReportCode"/> or <see cref="ActionType"/>, it's a combination of the two
    /// </summary>
    public string SmsTemplateName { get; set; }

    /// <summary>
    /// <see cref="UserTaskTriggerType"/>
    /// </summary>
    public short TriggerType { get; set; }
    public int? EventUserCode { get; set; }
    public long AlarmCode { get; set; }

    public string Summary { get; set; }

    // execution Every
    public short ValueType { get; set; }
    public UserTaskTimeType TimeType { get; set; }

    // before or after
    public short BeforeAfterType { get; set; }

    public short Type { get; set; }

    public UserTaskSendType SendType { get; set; }

    public CycleType CycleType { get; set; }
    public string FromDateTimeLocal { get; set; }
    public string ToDateTimeLocal { get; set; }

    // repeat time and value error handling
    public short? OnErrorRepeatTimeValue { get; set; }
    /// <summary>
    /// OnErrorRepeatTimeUnit is a short here but an enum on the command.
    /// </summary>
    public short? OnErrorRepeatTimeUnit { get; set; }

    // for propagation (batch value to got(==execution every) some items per time)(single step: execution every 10 seconds for minute(8) repeat for 2 hour(3))
    public short? RepeatTime { get; set; }
    public short? RepeatValue { get; set; }

    public string WeekDaysStr { get; set; }
    /// <summary>
    /// WeekDays is the list form of WeekDaysStr.
    /// </summary>
    public List<WeekDays> WeekDays { get; set; }
    public string LastExecutionDateTimeLocal { get; set; }
    public int NextExecutionMinutesCount { get; set; }

    public long? DestinationCorrespondentCode { get; set; }
    public string DestinationCorrespondentMobile { get; set; }
    public string DestinationCorrespondentEmail { get; set; }
    public IEnumerable<UserTaskConditionDto> Conditions { get; set; }
    /// <summary>
    /// Both condition forms are returned, matching the two lists on the command.
    /// </summary>
    public IEnumerable<UserTaskConditionNewDto> ConditionsNew { get; set; }
}

public class UserTaskConditionDto
{
    public UserTaskConditionLogicalOperatorType LogicalOperatorType { get; set; }

    public UserTaskConditionFieldtype Field { get; set; }

    public UserTaskConditionOperatorType OperatorType { get; set; }
    public string Value { get; set; }
}
