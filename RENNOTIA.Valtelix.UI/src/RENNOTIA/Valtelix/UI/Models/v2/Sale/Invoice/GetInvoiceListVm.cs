/*
 * Adds an optional parent document type code and a search text to FilterVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.Invoice;

public class GetInvoiceListVm : FilterVm
{
    public int? DocumentTypeParentCode { get; set; }

    public string? SelectionCriteria { get; set; }
}
