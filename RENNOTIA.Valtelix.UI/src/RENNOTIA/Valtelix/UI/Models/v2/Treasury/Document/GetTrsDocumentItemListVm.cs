/*
 * Extends FilterVm with an optional treasury document serial for listing that document's items.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public sealed class GetTrsDocumentItemListVm : FilterVm
{
    public long? TrsDocumentSerial { get; set; }
}
