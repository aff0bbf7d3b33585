/*
 * Adds only a search text to ExportExcelVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.Invoice;

public class ExportExcelInvoiceListVm : ExportExcelVm
{
    public string? SelectionCriteria { get; set; }
}
