using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Domain.Entities.General.UserTaskAggregate
{
    /// <summary>
    /// A condition of a user task in the newer form, stored in Gn_TaskList_Condition under the
    /// task's code (TaskCode). A code of zero or less gets the next code on insert.
    /// </summary>
    [Table("Gn_TaskList_Condition")]
    public class UserTask_Condition
    {
        public UserTask_Condition(int taskCode, string fieldName, UserTaskFieldType fieldType,
            ConditionOperator @operator, LogicalOperators logicalOperator, string operandValue1, string operandValue2)
        {
            TaskCode = taskCode;
            FieldName = fieldName;
            FieldType = fieldType;
            Operator = @operator;
            LogicalOperator = logicalOperator;
            OperandValue1 = operandValue1;
            OperandValue2 = operandValue2;
        }

        public int Code { get; set; }
        public int TaskCode { get; set; }
        public string FieldName { get; set; }
        public UserTaskFieldType FieldType { get; set; }
        public ConditionOperator Operator { get; set; }
        public LogicalOperators LogicalOperator { get; set; }
        public string OperandValue1 { get; set; }
        /// <summary>
        /// Second operand, for operators that take two values.
        /// </summary>
        public string OperandValue2 { get; set; }

        /// <summary>
        /// Puts the condition under the given task, once the task's code is known.
        /// </summary>
        public void SetParentCode(int taskCode)
        {
            TaskCode = taskCode;
        }
    }
}
