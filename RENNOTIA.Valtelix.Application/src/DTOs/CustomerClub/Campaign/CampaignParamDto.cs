using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
/// <summary>
/// Input shape of a campaign for create and update: the header fields, its discounts, the
/// conditions handed to the campaign's user task and the notification sent before it starts.
/// </summary>
public class CampaignParamDto
{
    public string Name { get; set; }
    public string? Description { get; set; }
    public DateTime StartDate { get; set; }
    /// <summary>
    /// "HH:mm"; the notification time is worked out from StartDate plus this time.
    /// </summary>
    public string StartTime { get; set; }
    public DateTime EndDate { get; set; }
    public string? EndTime { get; set; }
    public bool IsActive { get; set; }
    public IEnumerable<CampaignDiscountParamDto>? Discounts { get; set; }
    public IEnumerable<UserTaskConditionNewParamDto>? Conditions { get; set; }
    public CampaignNotificationParamDto? Notification { get; set; }
}
