/*
 * Adds an optional document serial to FilterModel rather than FilterVm.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.CapitalDocument;

public class GetCapitalDocumentItemListVm : FilterModel
{
    public long? DocumentSerial { get; set; }
}
