/*
 * Extends FilterModel with optional document filters: number and date ranges, state, reference
 * flag, search text, type, note flag and issuer system, plus a Fields string. The using directives
 * are fully qualified, so unlike GetDocumentActionVm they do not depend on where they sit in the
 * file.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Enums;

public sealed class GetDocumentListVm : FilterModel
{
    public long? FromNumber { get; set; }

    public long? ToNumber { get; set; }

    public DocumentState? State { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? HasReferenceDocument { get; set; }

    /// <summary> متن جستجو </summary>
    public string? SelectionCriteria { get; set; }

    /// <summary>زمینه های داده مورد نظر</summary>
    public string? Fields { get; set; }

    public AccDocumentType? Type { get; set; }

    /// <summary>سند یادداشت را بازیابی کند</summary>
    public bool? IsNote { get; set; }

    public SystemModule? IssuerSystem { get; set; }
}
