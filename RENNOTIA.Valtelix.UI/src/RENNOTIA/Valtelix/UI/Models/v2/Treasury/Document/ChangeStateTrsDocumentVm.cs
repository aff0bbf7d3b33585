/*
 * Adds an IsConfirmed flag to the serial list inherited from TrsDocumentSerialsVm, pairing those
 * documents with a confirmed state.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public sealed class ChangeStateTrsDocumentVm : TrsDocumentSerialsVm
{
    public bool IsConfirmed { get; set; }
}
