namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
/// <summary>
/// Campaign header as listed: name, active state and the period from StartDate StartTime to EndDate
/// EndTime. The local dates are not stored; handlers fill them from the dates.
/// </summary>
public class CampaignHeaderDto
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string? Description { get; set; }
    public DateTime StartDate { get; set; }
    public string? StartDateLocal { get; set; }
    public string? StartTime { get; set; }
    public DateTime EndDate { get; set; }
    public string? EndDateLocal { get; set; }
    public string? EndTime { get; set; }
    public bool IsActive { get; set; }
    public int TaskCode { get; set; }
}
