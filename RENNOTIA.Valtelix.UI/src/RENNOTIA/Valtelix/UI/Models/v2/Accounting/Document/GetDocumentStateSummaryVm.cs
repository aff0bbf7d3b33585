/*
 * Carries only an optional cutoff date, kept as unparsed text.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public sealed class GetDocumentStateSummaryVm
{
    public string? ToDateLocal { get; set; }
}
