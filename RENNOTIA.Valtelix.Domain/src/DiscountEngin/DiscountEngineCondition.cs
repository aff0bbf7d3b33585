using RENNOTIA.Valtelix.Domain.Enums.DiscountEngin;

namespace RENNOTIA.Valtelix.Domain.Entities.DiscountEngine;

/// <summary>
/// One condition of a campaign as the discount engine checks it: the context field, its type,
/// the operator with one or two operands, and how it joins the result of the conditions before
/// it. TaskCode is the code of the campaign's user task the condition came from.
/// </summary>
public class DiscountEngineCondition
{
    public string FieldName { get; set; }
    public DiscountEngineFieldType FieldType { get; set; }
    public DiscountEngineConditionOperator Operator { get; set; }
    public string OperandValue1 { get; set; }
    public string OperandValue2 { get; set; }
    public DiscountEngineLogicalOperator LogicalOperator { get; set; }
    public int? TaskCode { get; set; }
}
