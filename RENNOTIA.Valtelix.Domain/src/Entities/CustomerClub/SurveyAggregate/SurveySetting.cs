using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;

/// <summary>
/// How a survey is sent: by which notification type, on which trigger and period, to which
/// receivers, after what delay, with which welcome, survey and goodbye templates; UserTaskCode is
/// the user task that sends it.
/// </summary>
[Table("Club_SurveySetting")]
public class SurveySetting
{
    public int Id { get; set; }
    public int SurveyInfoId { get; set; }
    public bool HasWelcomeMessage { get; set; }
    public bool HasGoodbyeMessage { get; set; }
    public long? TemplateCode { get; set; }
    public long? WelcomeTemplateCode { get; set; }
    public long? GoodbyeTemplateCode { get; set; }
    public short NotificationTypeId { get; set; }
    public short TriggerId { get; set; }
    public short PeriodId { get; set; }
    public short ReceiverTypeId { get; set; }
    public short NotificationDelay { get; set; }
    public long? UserTaskCode { get; set; }
}
