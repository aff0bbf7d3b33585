/*
 * Identifies one document by number, note flag and optional fiscal year; Number carries the
 * Required attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public sealed class GetDocumentVm
{
    [Required]
    public long Number { get; set; }

    /// <summary>سند حسابداری یادداشت حسابداری</summary>
    public bool IsNote { get; set; }

    public short? FiscalYear { get; set; }
}
