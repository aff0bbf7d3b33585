/*
 * Adds the capital document list filters to ActionFooterVm: serial and date ranges, a confirmation
 * flag, a capitalist code and a search text.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class GetCapitalDocumentListActionVm : ActionFooterVm
{
    public long? FromSerial { get; set; }

    public long? ToSerial { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? IsConfirmed { get; set; }

    public long? CapitalistCode { get; set; }

    public string? SelectionCriteria { get; set; }
}
