using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

/// <summary>
/// Voucher header with totals and an attachment count. AttachmentCount covers the latest version of
/// the voucher only.
/// </summary>
public sealed class DocumentHeaderDto
{
    /// <summary>
    /// شماره سند
    /// </summary>
    public long Number { get; set; }
    /// <summary>
    /// تاریخ سند
    /// </summary>
    public DateTime Date { get; set; }
    /// <summary>
    /// تاریخ سند هجری شمسی
    /// </summary>
    public string DateLocal { get; set; }
    /// <summary>
    /// شماره خودکار سند
    /// </summary>
    public long AutoCode { get; set; }
    /// <summary>
    /// شرح
    /// </summary>
    public string? Summary { get; set; }
    /// <summary>
    /// شماره حواله مرتبط
    /// </summary>
    public long ReferenceCode { get; set; }
    /// <summary>
    /// شماره مستندات
    /// </summary>
    public string? SecondaryCode { get; set; }
    /// <summary>
    /// شماره داخلی سند
    /// </summary>
    public long DailyCode { get; set; }
    /// <summary>
    /// نوع سند
    /// </summary>
    public AccDocumentType Type { get; set; }
    /// <summary>
    /// نوع سند
    /// </summary>
    public string? TypeName { get; set; }
    /// <summary>
    /// نام نهایی کننده
    /// </summary>
    public string? FinalizerUsername { get; set; }
    /// <summary>
    /// نام ثبت کننده
    /// </summary>
    public string? IssuerUsername { get; set; }
    /// <summary>
    /// سال مالی
    /// </summary>
    public short FiscalYear { get; set; }
    /// <summary>
    /// وضعیت سند
    /// </summary>
    public DocumentState State { get; set; }
    /// <summary>
    /// عنوان وضعیت سند
    /// </summary>
    public string? StateName { get; set; }
    /// <summary>
    /// تاریخ ثبت
    /// </summary>
    public DateTime RegDate { get; set; }
    /// <summary>
    /// تاریخ ثبت هجری شمسی
    /// </summary>
    public string RegDateLocal { get; set; }
    /// <summary>
    /// شماره سند بازگشت یا مرجع
    /// </summary>
    public long? ReferenceDocumentCode { get; set; }
    /// <summary>
    /// کد شعبه
    /// </summary>
    public long? BranchCode { get; set; }
    /// <summary>
    /// نام سامانه مربوطه
    /// </summary>
    public SystemModule IssuerSystem { get; set; }
    /// <summary>
    /// سامانه مبدا
    /// </summary>
    public string? IssuerSystemName { get; set; }
    /// <summary>
    /// مجموع بدهکار سند
    /// </summary>
    public decimal SumDebit { get; set; }
    /// <summary>
    /// مجموع بستانکار سند
    /// </summary>
    public decimal SumCredit { get; set; }
    /// <summary>
    /// تعداد مستندات الصاق شده به آخرین نسخه سند
    /// </summary>
    public int AttachmentCount { get; set; }
    /// <summary>
    /// آیا سند تایید شده است
    /// </summary>
    public bool IsCertained { get; set; }
    /// <summary>
    /// آیا سند نهایی شده است
    /// از روی کد انتظامی بخش UI استخراج می گردد
    /// </summary>
    public bool IsFinalized { get; set; }
}
