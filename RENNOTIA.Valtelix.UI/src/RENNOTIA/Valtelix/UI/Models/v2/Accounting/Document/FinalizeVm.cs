/*
 * Holds an optional cutoff date as text and an AutoCertain flag, which is false by default.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public sealed class FinalizeVm
{
    public string? ToDateLocal { get; set; }
    public bool AutoCertain { get; set; }
}
