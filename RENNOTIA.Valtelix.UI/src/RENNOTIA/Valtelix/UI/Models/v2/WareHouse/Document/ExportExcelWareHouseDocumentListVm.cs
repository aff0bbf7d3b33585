/*
 * Extends ExportExcelVm with a selection criteria string for warehouse document exports.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.Document;

public class ExportExcelWareHouseDocumentListVm : ExportExcelVm
{
    public string SelectionCriteria { get; set; }
}
