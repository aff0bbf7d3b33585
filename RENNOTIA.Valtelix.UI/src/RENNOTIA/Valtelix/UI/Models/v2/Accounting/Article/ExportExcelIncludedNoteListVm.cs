/*
 * Extends ExportExcelVm with an optional document number, a note flag and a search text.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Article;

public sealed class ExportExcelIncludedNoteListVm : ExportExcelVm
{
    public long? DocumentNumber { get; set; }

    public bool? IsNoteDocument { get; set; }

    /// <summary> متن جستجو </summary>
    public string? SelectionCriteria { get; set; }
}
