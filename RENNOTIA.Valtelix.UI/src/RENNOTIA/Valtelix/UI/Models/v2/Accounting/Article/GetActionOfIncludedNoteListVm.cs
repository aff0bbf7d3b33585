/*
 * Extends ActionFooterVm with the same document number, note flag and search text as
 * ExportExcelIncludedNoteListVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Article;

public sealed class GetActionOfIncludedNoteListVm : ActionFooterVm
{
    public long? DocumentNumber { get; set; }

    public bool? IsNoteDocument { get; set; }

    /// <summary> متن جستجو </summary>
    public string? SelectionCriteria { get; set; }
}
