/*
 * Extends ExportExcelVm with the same filters GetWareHouseDocumentItemListVm uses: a local date
 * range, an optional document type code and canceled flag, and a serial list.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.DocumentItem;

public class ExportExcelWareHouseDocumentItemVm : ExportExcelVm
{
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public int? DocumentTypeCode { get; set; }
    public bool? IsCanceled { get; set; }
    public IEnumerable<long> Serials { get; set; }
}
