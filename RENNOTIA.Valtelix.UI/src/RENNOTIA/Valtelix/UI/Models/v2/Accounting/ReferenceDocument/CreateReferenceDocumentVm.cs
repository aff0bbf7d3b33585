/*
 * Input for building a reference document from document numbers, with an optional date type, a
 * save type, a date and a summary.
 */
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.ReferenceDocument;

public sealed class CreateReferenceDocumentVm
{
    public IEnumerable<long>? DocumentNumbers { get; set; }

    public ReferenceDocumentDateType? DateType { get; set; }

    /// <summary>
    /// Not nullable, so it takes the enum's default when unset.
    /// </summary>
    public ReferenceDocumentSaveType SaveType { get; set; }

    public string? DateLocal { get; set; }

    public string? Summary { get; set; }
}
