/*
 * Describes one condition operator for display. Title is read from the enum member's
 * DescriptionAttribute by reflection, and OperandCount gives how many operand values the operator
 * takes; both are recomputed from Operand on every read.
 */
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using System.ComponentModel;
using System.Reflection;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class OperatorFeatureDto
    {
        public ConditionOperator Operand { get; set; }
        public string Title => GetOperandTitle(this.Operand);

        public short OperandCount => GetOperandCount(Operand);


        /// <summary>
        /// Null checks take no operand, and Equal and NotEqual take one. Like and In return
        /// short.MaxValue, and any other operator falls back to one.
        /// </summary>
        private static short GetOperandCount(ConditionOperator operand)
        {
            switch (operand)
            {
                case ConditionOperator.IsNotNull:
                case ConditionOperator.IsNull:
                    return 0;
                case ConditionOperator.Equal:
                case ConditionOperator.NotEqual:
                    return 1;
                case ConditionOperator.Like:
                case ConditionOperator.In:
                    return short.MaxValue;
                default:
                    return 1;
            }
        }

        private static string GetOperandTitle(ConditionOperator operand)
        {
            // Get the member info of the enum value
            MemberInfo[] memInfo = typeof(ConditionOperator).GetMember(operand.ToString());
            // A value not defined in the enum, such as a cast integer, has no member, so the raw
            // ToString text is returned instead.
            if (memInfo.Length == 0)
                return operand.ToString();

            // Try to get the Description attribute
            object[] attributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
                return operand.ToString();

            // Cast and return the description
            return ((DescriptionAttribute)attributes[0]).Description;
        }
    }
}
