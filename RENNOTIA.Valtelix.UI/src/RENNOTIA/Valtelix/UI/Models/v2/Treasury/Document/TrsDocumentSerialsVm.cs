/*
 * Holds a sequence of long document serials; ChangeStateTrsDocumentVm and DeleteTrsDocumentVm
 * inherit it.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public class TrsDocumentSerialsVm
{
    public IEnumerable<long> Serials { get; set; }
}
