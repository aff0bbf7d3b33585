/*
 * Wraps one long capital document serial, which reads 0 when unset.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class CapitalDocumentSerialVm
{
    public long Serial { get; set; }
}
