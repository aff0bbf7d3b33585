/*
 * Extends ExportExcelVm with a date range, an optional confirmation state and a search text.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.ReferenceDocument;

public sealed class ExportExcelReferenceDocumentVm : ExportExcelVm
{
    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? ConfirmationState { get; set; }

    public string? SelectionCriteria { get; set; }
}
