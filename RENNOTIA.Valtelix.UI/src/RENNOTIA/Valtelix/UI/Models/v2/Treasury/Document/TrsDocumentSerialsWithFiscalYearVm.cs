/*
 * Holds a list of InvoiceSerialDataDto entries rather than bare longs, so each serial travels with
 * its own data.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Document;

public class TrsDocumentSerialsWithFiscalYearVm
{
    public List<InvoiceSerialDataDto> Serials { get; set; }
}
