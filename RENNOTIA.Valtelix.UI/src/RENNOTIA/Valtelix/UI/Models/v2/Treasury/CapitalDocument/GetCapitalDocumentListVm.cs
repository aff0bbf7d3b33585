/*
 * Adds the same capital document filters as GetCapitalDocumentListActionVm, but to FilterVm
 * instead of ActionFooterVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class GetCapitalDocumentListVm : FilterVm
{
    public long? FromSerial { get; set; }

    public long? ToSerial { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? IsConfirmed { get; set; }

    public long? CapitalistCode { get; set; }

    public string? SelectionCriteria { get; set; }
}
