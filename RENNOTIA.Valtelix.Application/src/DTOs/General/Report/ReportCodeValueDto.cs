namespace RENNOTIA.Valtelix.Application.DTOs.General.Report;

/// <summary>
/// Pairs a long code with a string value under lower-case property names.
/// </summary>
public class ReportCodeValueDto
{
    public long code { get; set; }
    public string value { get; set; }
}
