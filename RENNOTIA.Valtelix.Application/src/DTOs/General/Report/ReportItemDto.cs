namespace RENNOTIA.Valtelix.Application.DTOs.General.Report;

/// <summary>
/// Holds a report's code, name and group name, all as strings.
/// </summary>
public class ReportItemDto
{
    public string Code { get; set; }
    public string Name { get; set; }
    public string GroupName { get; set; }
}
