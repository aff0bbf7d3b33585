/*
 * Extends FilterVm with a local date range, selected serials, a fields string and search text, all
 * of them strings.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;
public class GetTrsDocumentListVm : FilterVm
{
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public string SelectedSerials { get; set; }
    public string Fields { get; set; }
    public string Search { get; set; }
}
