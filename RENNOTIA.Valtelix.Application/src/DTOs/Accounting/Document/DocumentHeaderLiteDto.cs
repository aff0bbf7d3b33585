using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

/// <summary>
/// Minimal voucher header. Month is carried as text next to the DateTime value.
/// </summary>
public sealed class DocumentHeaderLiteDto 
{
    /// <summary>
    /// شماره سند
    /// </summary>
    public long Number { get; set; }
    /// <summary>
    /// آیا سند تایید شده است
    /// </summary>
    public bool IsCertained { get; set; } 
    /// <summary>
    /// تاریخ ثبت سند  هجری شمسی
    /// </summary>
    public DateTime Date { get; set; }
    /// <summary>
    /// ماه سند
    /// </summary>
    public string Month { get; set; }
    /// <summary>
    /// نوع سند
    /// </summary>
    public AccDocumentType Type { get; set; }
    /// <summary>
    /// سامانه مبدا
    /// </summary>
    public SystemModule IssuerSystem { get; set; }
    /// <summary>
    /// شماره سال مالی 
    /// </summary>
    public short FiscalYear { get; set; }
    /// <summary>
    /// مجموع بدهکار سند
    /// </summary>
    public decimal SumDebit { get; set; }
    /// <summary>
    /// مجموع بستانکار سند
    /// </summary>
    public decimal SumCredit { get; set; } 

}
