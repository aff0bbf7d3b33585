/*
 * Carries one document command: header fields such as number, dates, state and issuer, plus
 * optional lists of line items and attachments, with no behaviour of its own.
 */
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

public class DocumentCommandDto
{
    public long? Number { get; set; }
    public long? DailyCode { get; set; }
    public short? FiscalYear { get; set; }
    public DateTime Date { get; set; }
    public DateTime RegDate { get; set; }
    public DocumentState State { get; set; }
    public string? Summary { get; set; }
    public long? ReferenceCode { get; set; }
    
    /// <summary>
    /// JsonStringEnumConverter writes and reads this as the enum member's name rather than its
    /// number, so renaming a member changes the JSON contract.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AccDocumentType Type { get; set; }
    public string? DateLocal { get; set; }
    
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SystemModule IssuerSystem { get; set; }
    public string? IssuerUsername { get; set; }
    public long? BranchCode { get; set; }

    /// <summary>
    /// Null and an empty list stay distinct here, since nothing turns a missing list into an empty
    /// one.
    /// </summary>
    public List<DocumentItemCommandDto>? Items { get; set; }
    public List<AttachmentCommandDto>? Attachments { get; set; }
}
