/*
 * Extends FilterModel, not FilterVm, with operation type codes, a local date range, selected
 * serials and fields, all held as strings, plus optional OnlyTrs and OnlyCaller flags.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public sealed class GetTreasuryDocumentlsVm : FilterModel
{
    public string TrsOperationTypeCodes { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public string SelectedSerials { get; set; }
    public bool? OnlyTrs { get; set; }
    public bool? OnlyCaller { get; set; }
    public string Fields { get; set; }
}
