/*
 * Extends ActionFooterModel with the same optional document filters as GetDocumentListVm, without
 * its Fields string. These using directives sit inside the namespace, so the short Application and
 * Domain prefixes are resolved from the enclosing namespaces outward. Moving them above the
 * namespace would change how they resolve.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

using Application.Enums.Accounting;
using Application.Models;
using Domain.Enums;

public sealed class GetDocumentActionVm : ActionFooterModel
{
    public long? FromNumber { get; set; }

    public long? ToNumber { get; set; }

    public DocumentState? State { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? HasReferenceDocument { get; set; }

    /// <summary> متن جستجو </summary>
    public string? SelectionCriteria { get; set; }

    public AccDocumentType? Type { get; set; }

    /// <summary>سند یادداشت را بازیابی کند</summary>
    public bool? IsNote { get; set; }

    public SystemModule? IssuerSystem { get; set; }
}
