namespace RENNOTIA.Valtelix.Application.DTOs.General.Report;

/// <summary>
/// Describes one report parameter: its code, name, caption, control type as a string, default
/// value, list SQL text and an int order.
/// </summary>
public class ReportParameterDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string Caption { get; set; }
    public string CtrlType { get; set; }
    public string DefaultValue { get; set; }
    public string ListSql { get; set; }
    public int Order { get; set; }
}
