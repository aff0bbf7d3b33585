namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

/// <summary>
/// Voucher counts grouped by state. MinNotFinalizedDateLocal is a local-calendar string and has no
/// default value.
/// </summary>
public sealed class DocumentStateSummaryDto
{
    /// <summary>
    /// تعداد کل تمام سند ها
    /// </summary>
    public long AllCount { get; set; }
    /// <summary>
    /// تعداد کل سند های نهایی نشده
    /// </summary>
    public long NotFinalizedCount { get; set; }
    /// <summary>
    /// تعداد کل سند های موقت
    /// </summary>
    public long TempCount { get; set; }
    /// <summary>
    /// تعداد کل سند های تایید شده
    /// </summary>
    public long CertainedCount { get; set; }
    /// <summary>
    /// تعداد یادداشت ها
    /// </summary>
    public long NoteCount { get; set; }
    /// <summary>
    /// تعداد کل سند های در تاریخ مورد نظر
    /// </summary>
    public long AllCountByDate { get; set; }
    /// <summary>
    /// اولین تاریخ سند های نهایی نشده
    /// </summary>
    public string MinNotFinalizedDateLocal { get; set; }
    /// <summary>
    /// تعداد کل سند های نهایی
    /// </summary>
    public long FinalizedCount { get; set; }
    /// <summary>
    /// شماره سند شروع سند های نهایی
    /// </summary>
    public long FinalizedFromNumber { get; set; }
    /// <summary>
    /// شماره سند پایان سند های نهایی
    /// </summary>
    public long FinalizedToNumber { get; set; }
}
