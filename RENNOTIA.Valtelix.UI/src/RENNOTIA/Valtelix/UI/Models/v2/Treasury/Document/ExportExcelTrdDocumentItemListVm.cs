/*
 * Extends ExportExcelVm with an optional treasury document serial that scopes the export.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public class ExportExcelTrdDocumentItemListVm : ExportExcelVm
{
    public long? TrsDocumentSerial { get; set; }
}
