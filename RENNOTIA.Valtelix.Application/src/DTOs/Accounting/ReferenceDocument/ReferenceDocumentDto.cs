using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;

/// <summary>
/// Reference voucher header. Dates come both as DateTime values and as local-calendar strings, and
/// every enum field has a display name beside it.
/// </summary>
public sealed class ReferenceDocumentDto
{
    /// <summary>
    /// شناسه یکتا
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// شماره حواله
    /// </summary>
    public long Number { get; set; }
    /// <summary>
    /// تاریخ حواله هجری شمسی
    /// </summary>
    public string? DateLocal { get; set; }
    /// <summary>
    /// تاریخ حواله
    /// </summary>
    public DateTime? Date { get; set; }
    /// <summary>
    /// شماره اسناد
    /// </summary>
    public int DocumentCount { get; set; }
    /// <summary>
    /// تاریخ ثبت هجری شمسی
    /// </summary>
    public string? RegDateLocal { get; set; }
    /// <summary>
    /// تاریخ ثبت
    /// </summary>
    public DateTime? RegDate { get; set; }
    /// <summary>
    /// شرح مورد نظر
    /// </summary>
    public string? Summary { get; set; }
    /// <summary>
    /// نوع حواله
    /// </summary>
    public AccDocumentType Type { get; set; }
    /// <summary>
    /// نوع حواله
    /// </summary>
    public string? TypeName { get; set; }
    /// <summary>
    /// آیا تایید شده است
    /// </summary>
    public bool IsConfirmed { get; set; }
    /// <summary>
    /// آیا تایید شده است
    /// </summary>
    public string IsConfirmedName { get; set; }
    /// <summary>
    /// سامانه مبدا
    /// </summary>
    public SystemModule IssuerSystem { get; set; }
    /// <summary>
    /// سامانه مبدا
    /// </summary>
    public string? IssuerSystemName { get; set; }
    /// <summary>
    /// مجموع بدهکار
    /// </summary>
    public decimal SumDebit { get; set; }
    /// <summary>
    /// مجموع بستانکار
    /// </summary>
    public decimal SumCredit { get; set; }
    /// <summary>
    /// شماره داخلی حواله
    /// </summary>
    public long DailyCode { get; set; }
    /// <summary>
    /// شماره سال مالی 
    /// </summary>
    public short FiscalYear { get; set; }
}
