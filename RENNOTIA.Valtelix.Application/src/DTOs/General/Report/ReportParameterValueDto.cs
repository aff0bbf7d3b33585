namespace RENNOTIA.Valtelix.Application.DTOs.General.Report;

/// <summary>
/// Holds a report parameter's name, caption and value as strings, with its control type as the
/// ControlType enum.
/// </summary>
public class ReportParameterValueDto
{
    public ControlType CtrlType { get; set; }
    public string Name { get; set; }
    public string Value { get; set; }
    public string Caption { get; set; }
}
