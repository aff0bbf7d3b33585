/*
 * Adds a confirmation flag, false by default, to CapitalDocumentSerialsVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class ChangeCapitalDocumentStateVm : CapitalDocumentSerialsVm
{
    public bool IsConfirmed { get; set; }
}
