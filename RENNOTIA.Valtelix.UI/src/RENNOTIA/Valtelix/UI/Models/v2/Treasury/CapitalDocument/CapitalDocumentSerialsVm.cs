/*
 * Wraps a sequence of long capital document serials.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class CapitalDocumentSerialsVm
{
    public IEnumerable<long> Serials { get; set; }
}
