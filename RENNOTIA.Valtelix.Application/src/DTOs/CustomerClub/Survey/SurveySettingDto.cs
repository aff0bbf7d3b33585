/*
 * Survey settings linked by SurveyInfoId: flags for welcome and goodbye messages, and optional
 * template codes with texts for the main, welcome and goodbye templates. It also holds the
 * notification type, trigger, period and receiver type ids, a delay and an optional UserTaskCode.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class SurveySettingDto 
{
    public int Id { get; set; }

    public int SurveyInfoId { get; set; }

    public bool HasWelcomeMessage { get; set; }

    public bool HasGoodbyeMessage { get; set; }

    public long? TemplateCode { get; set; }

    public string TemplateText { get; set; }

    public long? WelcomeTemplateCode { get; set; }

    public string WelcomeTemplateText { get; set; }

    public long? GoodbyeTemplateCode { get; set; }

    public string GoodbyeTemplateText { get; set; }

    public short NotificationTypeId { get; set; }

    public short TriggerId { get; set; }

    public short PeriodId { get; set; }

    public short ReceiverTypeId { get; set; }

    public short NotificationDelay { get; set; }

    public long? UserTaskCode { get; set; }
}
