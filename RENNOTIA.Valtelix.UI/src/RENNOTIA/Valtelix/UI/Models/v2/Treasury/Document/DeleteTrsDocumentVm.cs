/*
 * Adds nothing to TrsDocumentSerialsVm; it only gives that serial list its own sealed type.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public sealed class DeleteTrsDocumentVm : TrsDocumentSerialsVm
{
}
