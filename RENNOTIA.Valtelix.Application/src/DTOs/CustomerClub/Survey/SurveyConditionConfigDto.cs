/*
 * Two shapes for survey conditions. SurveyConditionConfigDto describes a selectable condition with
 * its combo choices and allowed operators, and SurveyConditionsDto stores one chosen condition of
 * a survey with its operator, operand values and logical join.
 */
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class SurveyConditionConfigDto
{
    public string ConditionId { get; set; }
    public string ConditionTitle { get; set; }
    public List<ComboItemDto<string>> Combo1 { get; set; } = new();
    public List<ComboItemDto<string>> Combo2 { get; set; } = new();
    public List<OperatorFeatureDto> Operator { get; set; }
    public string FilterType { get; set; }
    public string FieldName { get; set; }
    public UserTaskFieldType FieldType { get; set; }
}

public class SurveyConditionsDto
{
    public int Id { get; set; }

    public int SurveyInfoId { get; set; }

    public short FieldNameId { get; set; }
    public string FieldName { get; set; }

    public UserTaskFieldType FieldType { get; set; }

    public ConditionOperator? Operator { get; set; }

    public string OperandValue1 { get; set; }

    public string OperandValue2 { get; set; }
    /// <summary>
    /// Defaults to And. Both this and Operator are nullable, so a stored condition may lack either
    /// one.
    /// </summary>
    public LogicalOperatorsDto? LogicalOperator { get; set; } = LogicalOperatorsDto.And;
}
