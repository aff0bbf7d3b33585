/*
 * Extends ExportExcelVm with optional serial and date ranges, a confirmation flag and a capitalist
 * code. Unlike the capital document list models, it has no search text.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class ExportExcelCapitalDocumentVm : ExportExcelVm
{
    public long? FromSerial { get; set; }

    public long? ToSerial { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? IsConfirmed { get; set; }

    public long? CapitalistCode { get; set; }
}
