namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

/// <summary>
/// Highest voucher number, reference code and internal number currently in use.
/// </summary>
public sealed class DocumentAllMaxCodeDto
{
    /// <summary>
    /// شماره سند ماکزیمم
    /// </summary>
    public long Number { get; set; }
    /// <summary>
    /// شماره حواله ماکزیمم
    /// </summary>
    public long ReferenceCode { get; set; }
    /// <summary>
    /// شماره داخلی ماکزیمم
    /// </summary>
    public long DailyCode { get; set; }
}
