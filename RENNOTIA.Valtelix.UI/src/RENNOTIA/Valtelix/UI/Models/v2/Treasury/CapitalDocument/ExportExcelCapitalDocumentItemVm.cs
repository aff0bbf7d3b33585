/*
 * Adds an optional document serial to ExportExcelVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class ExportExcelCapitalDocumentItemVm : ExportExcelVm
{
    public long? DocumentSerial { get; set; }
}
