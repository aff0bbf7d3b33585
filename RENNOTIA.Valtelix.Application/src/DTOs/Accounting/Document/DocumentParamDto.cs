using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

/// <summary>
/// Voucher input. Type is serialized by its enum name rather than its number, so renaming enum
/// members changes the accepted payloads.
/// </summary>
public class DocumentParamDto
{
    /// <summary>
    /// شماره سند
    /// </summary>    
    public long Number { get; set; }
    /// <summary>
    /// شماره داخلی سند
    /// </summary>
    public long DailyCode { get; set; }
    /// <summary>
    /// شماره سال مالی 
    /// </summary>
    public short FiscalYear { get; set; }
    /// <summary>
    /// تاریخ سند
    /// </summary>
    public DateTime Date { get; set; }
    /// <summary>
    /// شرح  سند
    /// </summary>
    public string? Summary { get; set; }
    /// <summary>
    /// شماره حواله مرتبط
    /// </summary>
    public long ReferenceCode { get; set; }
    /// <summary>
    /// نوع سند
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AccDocumentType Type { get; set; }
    /// <summary>
    /// نام ثبت کننده
    /// </summary>
    public string? IssuerUsername { get; set; }
    /// <summary>
    /// شماره شعبه صادر کننده حواله
    /// </summary>
    public long? BranchCode { get; set; }
    /// <summary>
    /// ردیف های سند
    /// </summary>
    public IEnumerable<DocumentItemParamDto>? Items { get; set; }
    /// <summary>
    /// لیست ضمائم ارسالی
    /// </summary> 
    public IEnumerable<AttachmentCommandDto>? Attachments { get; set; }
}
