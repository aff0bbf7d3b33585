using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.General.UserTaskAggregate
{
    /// <summary>
    /// A user task, stored in Gn_TaskList: what starts it (trigger, with its schedule in the alarm
    /// AlarmCode points to), up to three conditions in fixed slots, any number of conditions in the
    /// newer form (Gn_TaskList_Condition) and one action: a message, a report or an auto print.
    /// A code of zero or less is a new task whose code the insert assigns.
    /// </summary>
    [Table("Gn_TaskList")]
    public class UserTask
    {
        /// <summary>
        /// Number of fixed condition slots in a task row.
        /// </summary>
        public const int ConditionSlotCount = 3;

        private int _conditionSlotsUsed;

        public UserTask(UserTaskTriggerType triggerType, string name, bool isActive, long alarmCode,
            long? destinationCorrespondentCode, string summary, int code = 0)
        {
            TriggerType = triggerType;
            Name = name;
            IsActive = isActive;
            AlarmCode = alarmCode;
            DestinationCorrespondentCode = destinationCorrespondentCode;
            Summary = summary;
            Code = code;
            RegDateLocal = DateTime.Now.GetSystemDate();
            Conditions = new List<UserTask_Condition>();
        }

        public int Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Stored in RegDate.
        /// </summary>
        public string RegDateLocal { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Stored in RunOn.
        /// </summary>
        public UserTaskTriggerType TriggerType { get; set; }
        /// <summary>
        /// Stored in CodeAlarm.
        /// </summary>
        public long AlarmCode { get; set; }
        /// <summary>
        /// Stored in Dsc.
        /// </summary>
        public string Summary { get; set; }
        /// <summary>
        /// Stored in UserNotify.
        /// </summary>
        public long? DestinationCorrespondentCode { get; set; }
        /// <summary>
        /// Run state of the task; a new task has not run (0).
        /// </summary>
        public short RunState { get; set; }
        public UserTaskActionType ActionType { get; set; }

        #region conditions in fixed slots (CndFieldL1..3, CndOpL1..3, CndValueL1..3, AndOr2, AndOr3)

        public UserTaskConditionFieldtype? ConditionField1 { get; set; }
        public UserTaskConditionOperatorType? ConditionOperator1 { get; set; }
        public string ConditionValue1 { get; set; }
        /// <summary>
        /// Joins the second slot to the first (AndOr2).
        /// </summary>
        public UserTaskConditionLogicalOperatorType? LogicOperator1 { get; set; }
        public UserTaskConditionFieldtype? ConditionField2 { get; set; }
        public UserTaskConditionOperatorType? ConditionOperator2 { get; set; }
        public string ConditionValue2 { get; set; }
        /// <summary>
        /// Joins the third slot to the second (AndOr3).
        /// </summary>
        public UserTaskConditionLogicalOperatorType? LogicOperator2 { get; set; }
        public UserTaskConditionFieldtype? ConditionField3 { get; set; }
        public UserTaskConditionOperatorType? ConditionOperator3 { get; set; }
        public string ConditionValue3 { get; set; }

        #endregion

        /// <summary>
        /// Conditions in the newer form, saved under this task's code.
        /// </summary>
        public List<UserTask_Condition> Conditions { get; set; }

        #region message (TextTemplate, CodeType, SendAfterDoc, SendOnCount, SendOnMinHour, SendAfterBefor)

        public long SmsTemplateCode { get; set; }
        public short SendType { get; set; }
        public UserTaskActionTypeMessage? Type { get; set; }
        public UserTaskTimeType TimeType { get; set; }
        public short ValueType { get; set; }
        public UserTaskBeforeAfterType? BeforeAfterType { get; set; }

        #endregion

        #region report

        public string ReportCode { get; set; }
        public string ReportParameters { get; set; }

        #endregion

        /// <summary>
        /// Puts a condition into the next free slot; the first condition's logical operator is not
        /// stored, since nothing comes before it.
        /// </summary>
        public void AddCondition(UserTaskConditionLogicalOperatorType logicalOperatorType,
            UserTaskConditionFieldtype field, UserTaskConditionOperatorType operatorType, string value)
        {
            switch (_conditionSlotsUsed)
            {
                case 0:
                    ConditionField1 = field;
                    ConditionOperator1 = operatorType;
                    ConditionValue1 = value;
                    break;
                case 1:
                    LogicOperator1 = logicalOperatorType;
                    ConditionField2 = field;
                    ConditionOperator2 = operatorType;
                    ConditionValue2 = value;
                    break;
                case 2:
                    LogicOperator2 = logicalOperatorType;
                    ConditionField3 = field;
                    ConditionOperator3 = operatorType;
                    ConditionValue3 = value;
                    break;
                default:
                    throw new InvalidOperationException(
                        $"A user task holds at most {ConditionSlotCount} conditions of this form.");
            }

            _conditionSlotsUsed++;
        }

        /// <summary>
        /// Adds a condition in the newer form (field name, type, operator and one or two operands).
        /// </summary>
        public void AddCondition2(string fieldName, UserTaskFieldType fieldType, ConditionOperator @operator,
            LogicalOperators logicalOperator, string operandValue1, string operandValue2)
        {
            Conditions.Add(new UserTask_Condition(Code, fieldName, fieldType, @operator, logicalOperator,
                operandValue1, operandValue2));
        }

        /// <summary>
        /// Makes the task's action sending the given report.
        /// </summary>
        public void AddReport(string reportCode, string reportParameters)
        {
            ActionType = UserTaskActionType.Report;
            ReportCode = reportCode;
            ReportParameters = reportParameters;
        }

        /// <summary>
        /// Makes the task's action sending a message from the given template.
        /// </summary>
        public void AddMessage(long smsTemplateCode, short sendType, UserTaskActionTypeMessage? type,
            UserTaskTimeType timeType, short valueType, UserTaskBeforeAfterType? beforeAfterType)
        {
            ActionType = UserTaskActionType.Message;
            SmsTemplateCode = smsTemplateCode;
            SendType = sendType;
            Type = type;
            TimeType = timeType;
            ValueType = valueType;
            BeforeAfterType = beforeAfterType;
        }

        /// <summary>
        /// Makes the task's action printing automatically.
        /// </summary>
        public void AddAutoPrint()
        {
            ActionType = UserTaskActionType.AutoPrint;
        }
    }
}
