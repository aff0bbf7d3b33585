/*
 * Extends ExportExcelVm with local from and to date strings, the selected serials packed into one
 * string, and a fields string.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public sealed class ExportExcelTrsDocumentListVm : ExportExcelVm
{
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public string SelectedSerials { get; set; }
    public string Fields { get; set; }
}
