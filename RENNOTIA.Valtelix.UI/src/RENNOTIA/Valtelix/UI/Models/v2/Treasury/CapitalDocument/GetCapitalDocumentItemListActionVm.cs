/*
 * Adds an optional document serial to ActionFooterVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class GetCapitalDocumentItemListActionVm : ActionFooterVm
{
    public long? DocumentSerial { get; set; }
}
