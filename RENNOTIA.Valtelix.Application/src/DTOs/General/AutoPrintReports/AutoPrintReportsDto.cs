using System.Dynamic;
#nullable disable

namespace RENNOTIA.Valtelix.Application.DTOs.General.AutoPrintReports;

/// <summary>
/// Stored automatic-print request and its delivery state.
/// </summary>
public class AutoPrintReportsDto
{
    public long Code { get; set; }

    public int? CodeAutoPrint { get; set; }

    public int? CodeAnbar { get; set; }

    public int? CodeRef { get; set; }

    /// <summary>
    /// Nullable counter of resend attempts.
    /// </summary>
    public int? ResendCount { get; set; }

    public int? IdFactor { get; set; }

    public int? CodeYear { get; set; }

    public string ReportParams { get; set; }

    public string DataBaseName { get; set; }

    public DateTime? RegDateTime { get; set; }

    /// <summary>
    /// Nullable int state, with its values defined elsewhere.
    /// </summary>
    public int? DoneState { get; set; }

    /// <summary>
    /// Nullable, so these stay null until the matching step happens.
    /// </summary>
    public DateTime? SendDateTime { get; set; }

    public DateTime? DueDateTime { get; set; }

    public string SessionId { get; set; }

    public string PrinterName { get; set; }

    /// <summary>
    /// Print type of the auto-print definition the request was made for (cash desk, store or
    /// delivery), as the callers send it; the report row itself keeps no print type.
    /// </summary>
    public int? PrintType { get; set; }
}
