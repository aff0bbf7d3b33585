/*
 * Extends FilterVm with an optional parent document type code and a selection criteria string.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.Document;

public class GetWareHouseDocumentListVm : FilterVm
{
    public int? DocumentTypeParentCode { get; set; }
    public string SelectionCriteria { get; set; }
}
