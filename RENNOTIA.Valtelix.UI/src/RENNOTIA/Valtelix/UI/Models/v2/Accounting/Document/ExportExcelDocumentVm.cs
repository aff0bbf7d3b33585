/*
 * Extends ExportExcelVm with optional document filters: number and date ranges, state, reference
 * flag, search text, type, note flag and issuer system. These match the filters in
 * GetDocumentListVm. The enums are named by partial namespace inside the class instead of through
 * using directives.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public sealed class ExportExcelDocumentVm : ExportExcelVm
{
    public long? FromNumber { get; set; }

    public long? ToNumber { get; set; }

    public Application.Enums.Accounting.DocumentState? State { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? HasReferenceDocument { get; set; }

    /// <summary> متن جستجو </summary>
    public string? SelectionCriteria { get; set; }

    public Application.Enums.Accounting.AccDocumentType? Type { get; set; }

    /// <summary>سند یادداشت را بازیابی کند</summary>
    public bool? IsNote { get; set; }

    public Domain.Enums.SystemModule? IssuerSystem { get; set; }
}
