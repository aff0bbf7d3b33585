/*
 * Pairs the note flag with an optional local date string.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public sealed class GetAllMaxCodesVm
{
    /// <summary>سند حسابداری یادداشت حسابداری</summary>
    public bool IsNote { get; set; }

    public string? DateLocal { get; set; }
}
