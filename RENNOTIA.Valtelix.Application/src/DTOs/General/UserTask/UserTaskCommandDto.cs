/*
 * Request shape for a user task, built from nested parts: a trigger with an optional schedule, two
 * condition lists, a report part, a message part, an execution window, repeat settings and
 * on-error retry settings. Several enums carry JsonStringEnumConverter, so System.Text.Json writes
 * them by name and reads names back. Properties left out of the JSON keep their defaults: nested
 * parts and lists stay null, while LogicalOperator in each new-style condition stays And.
 */
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.DTOs.General.UserTask;

public class UserTaskCommandDto
{
    public string Name { get; set; }

    public bool IsActive { get; set; }

    public UserTaskTriggerParamDto Trigger { get; set; }

    /// <summary>
    /// Condition shape keyed by an enum field; ConditionsNew holds the field-name and two-operand
    /// shape, and the two lists are separate properties.
    /// </summary>
    public IEnumerable<UserTaskConditionParamDto> Conditions { get; set; }

    public IEnumerable<UserTaskConditionNewParamDto> ConditionsNew { get; set; }

    public UserTaskReportParamDto Report { get; set; }

    public UserTaskMessageParamDto Message { get; set; }

    public string Summary { get; set; }
    public long? DestinationCorrespondentCode { get; set; }

    // datetime from and to use for execution time range of task
    public string FromDateLocal { get; set; }
    public string FromTime { get; set; }
    public string ToDateLocal { get; set; }
    public string ToTime { get; set; }

    // for propagation batch/(single step: execution every 10 seconds for minute(8) repeat for 2 hour(3))
    public short? RepeatTime { get; set; }
    public short? RepeatValue { get; set; }

    // for error
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public UserTaskTimeType? OnErrorRepeatTimeUnit { get; set; }
    public short? OnErrorRepeatTimeValue { get; set; }
}

public class UserTaskScheduleParamDto
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public Application.Enums.General.CycleType Cycle { get; set; }
    /// <summary>
    /// Weekdays are a plain list with no string converter, unlike Cycle above it.
    /// </summary>
    public List<Application.Enums.General.WeekDays> CycleWeek { get; set; }
    public short? CycleMonth { get; set; }
}

public class UserTaskTriggerParamDto
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public UserTaskTriggerType Type { get; set; }
    public int? EventUserCode { get; set; }

    public UserTaskScheduleParamDto Schedule { get; set; }
}

public class UserTaskConditionParamDto
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public UserTaskConditionLogicalOperatorType LogicalOperatorType { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public UserTaskConditionFieldtype Field { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public UserTaskConditionOperatorType OperatorType { get; set; }
    public string Value { get; set; }
}

public class UserTaskConditionNewParamDto
{
    public string FieldName { get; set; }
    public UserTaskFieldType FieldType { get; set; }
    public RENNOTIA.Valtelix.Domain.Enums.CustomerClub.ConditionOperator Operator { get; set; }
    /// <summary>
    /// Both operands are held as strings whatever FieldType is.
    /// </summary>
    public string OperandValue1 { get; set; }
    public string OperandValue2 { get; set; }
    public RENNOTIA.Valtelix.Domain.Enums.CustomerClub.LogicalOperators LogicalOperator { get; set; } = RENNOTIA.Valtelix.Domain.Enums.CustomerClub.LogicalOperators.And;
}

public class UserTaskReportParamDto
{
    public string ReportCode { get; set; }
    public string ReportParameters { get; set; }
}

public class UserTaskMessageParamDto
{
    public int SmsTemplateCode { get; set; }
    /// <summary>
    /// SendType is a raw short here, while ScheduledUserTaskDto holds it as UserTaskSendType;
    /// TimeType has no string converter, unlike the enums in the trigger and condition classes.
    /// </summary>
    public short SendType { get; set; }
    public UserTaskActionTypeMessage? Type { get; set; }
    public UserTaskTimeType TimeType { get; set; }
    /// <summary>
    /// Using for simple mode and advanced mode(execution every)
    /// </summary>
    public short ValueType { get; set; }
    public UserTaskBeforeAfterType? BeforeAfterType { get; set; }
}

public class UserTaskAutoPrintParamDto
{
    /// <summary>
    /// Holds only a set of int codes; it stays null when not supplied.
    /// </summary>
    public IEnumerable<int> Codes { get; set; }    
}
