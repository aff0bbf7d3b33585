/*
 * Carries a new accounting document: optional number, daily and reference codes, a local date, a
 * note flag, a summary, an optional type, its line items and its attachments.
 */
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.UI.Models.v2.General.Attachment;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public sealed class CreateDocumentVm
{
    public long? Number { get; set; }

    public long? DailyCode { get; set; }

    public long? ReferenceCode { get; set; }

    public string? DateLocal { get; set; }

    public bool IsNote { get; set; }

    /// <summary>معنی خلاصه سند</summary>
    public string? Summary { get; set; }

    /// <summary>
    /// Read and written as the enum name in JSON; null when no type is given.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AccDocumentType? Type { get; set; }

    public IEnumerable<DocumentItemVm>? Items { get; set; }

    public IEnumerable<CreateAttachmentVm>? Attachments { get; set; }
}
