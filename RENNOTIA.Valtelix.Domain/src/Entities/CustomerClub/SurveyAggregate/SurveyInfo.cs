using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;

/// <summary>
/// A survey, open from StartDate to EndDate, with its questions and one setting that says how and
/// when customers are asked.
/// </summary>
[Table("Club_SurveyInfo")]
public class SurveyInfo
{
    public int Id { get; set; }
    public string SurveyName { get; set; } = null!;
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool IsActive { get; set; }
    public string? Description { get; set; }
    public List<SurveyQuestion> Questions { get; set; } = [];
    public SurveySetting? Setting { get; set; }

    public SurveyInfo()
    {
    }

    public SurveyInfo(string surveyName, DateTime startDate, DateTime endDate, bool isActive, string? description)
    {
        SurveyName = surveyName;
        StartDate = startDate;
        EndDate = endDate;
        IsActive = isActive;
        Description = description;
    }

    /// <summary>
    /// Adds a question to the survey; questions keep the order they are added in.
    /// </summary>
    public void AddQuestion(int questionId)
    {
        Questions.Add(new SurveyQuestion { SurveyInfoId = Id, QuestionId = questionId });
    }

    /// <summary>
    /// Sets how the survey is sent: notification type, trigger, period, receivers and delay, the
    /// message templates and the user task that sends it.
    /// </summary>
    public void AddSetting(bool hasWelcomeMessage, long? templateCode, short notificationTypeId, short triggerId,
        short periodId, short receiverTypeId, short notificationDelay, long? userTaskCode, long? welcomeTemplateCode,
        long? goodbyeTemplateCode, bool hasGoodbyeMessage)
    {
        Setting = new SurveySetting
        {
            SurveyInfoId = Id,
            HasWelcomeMessage = hasWelcomeMessage,
            TemplateCode = templateCode,
            NotificationTypeId = notificationTypeId,
            TriggerId = triggerId,
            PeriodId = periodId,
            ReceiverTypeId = receiverTypeId,
            NotificationDelay = notificationDelay,
            UserTaskCode = userTaskCode,
            WelcomeTemplateCode = welcomeTemplateCode,
            GoodbyeTemplateCode = goodbyeTemplateCode,
            HasGoodbyeMessage = hasGoodbyeMessage,
        };
    }
}
