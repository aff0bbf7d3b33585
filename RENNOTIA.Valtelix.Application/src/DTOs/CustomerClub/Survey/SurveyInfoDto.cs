/*
 * Holds a survey header with its dates as both DateTime and local strings, plus its conditions,
 * questions and settings. The collections and Settings start non-null, and IsActive defaults to
 * true; SurveyItemsDto adds nothing to CodeNameModel.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class SurveyInfoDto
{
    public int Id { get; set; }
    public string SurveyName { get; set; }

    public DateTime StartDate { get; set; }
    public string StartDateLocal { get; set; }
    public DateTime EndDate { get; set; }
    public string EndDateLocal { get; set; }
    public bool IsActive { get; set; } = true;

    public string Description { get; set; }
    public List<SurveyConditionsDto> Conditions { get; set; } = new();
    public List<SurveyQuestionDto> Questions { get; set; } = new();
    public SurveySettingDto Settings { get; set; } = new();
}
public class SurveyItemsDto : CodeNameModel
{
}
