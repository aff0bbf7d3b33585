/*
 * Lists the document numbers to delete and whether they are notes.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public sealed class DeleteDocumentVm
{
    public IEnumerable<long>? Numbers { get; set; }

    public bool IsNote { get; set; }
}
