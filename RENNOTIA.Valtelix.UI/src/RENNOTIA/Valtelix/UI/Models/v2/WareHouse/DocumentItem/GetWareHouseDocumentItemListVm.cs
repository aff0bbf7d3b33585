/*
 * Extends FilterVm with a local date range held as strings, an optional document type code and
 * canceled flag, and a sequence of serials that narrows the list.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.DocumentItem;

public class GetWareHouseDocumentItemListVm : FilterVm
{
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public int? DocumentTypeCode { get; set; }
    public bool? IsCanceled { get; set; }
    public IEnumerable<long> Serials { get; set; }
}
