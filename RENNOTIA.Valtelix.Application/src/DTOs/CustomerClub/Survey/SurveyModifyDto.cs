/*
 * Carries the state of a survey add or edit flow: the step number, the mode, the survey and its
 * settings, the chosen questions and conditions, and the option lists for triggers, conditions,
 * notification, period and receiver types.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class SurveyModifyDto
{
    public short Step { get; set; }
    public string Mode { get; set; } // Add Or Edit - [add/edit]
    public SurveyInfoDto Survey { get; set; } = new();
    public SurveySettingDto SurveySetting { get; set; } = new();
    public List<QuestionDto> SelectedSurveyQuestion { get; set; } = new();
    public List<SurveyConditionsDto> SelectedSurveyConditions { get; set; } = new();
    public List<SurveyConditionConfigDto> SurveyTrigger { get; set; } = new();
    public List<SurveyConditionConfigDto> SurveyCondition { get; set; } = new();
    public List<SurveyConditionConfigDto> SurveyNotificationType { get; set; } = new();
    public List<SurveyConditionConfigDto> SurveyPeriodType { get; set; } = new();

    public List<SurveyConditionConfigDto> SurveyReceiverType { get; set; } = new();
}
