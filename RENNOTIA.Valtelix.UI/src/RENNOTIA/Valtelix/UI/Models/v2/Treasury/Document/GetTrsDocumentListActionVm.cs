/*
 * Extends ActionFooterVm with a local date range and the selected serials, each kept as a string.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public class GetTrsDocumentListActionVm : ActionFooterVm
{
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public string SelectedSerials { get; set; }
}
