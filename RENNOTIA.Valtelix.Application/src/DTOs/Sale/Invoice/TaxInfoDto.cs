/*
 * Holds the tax fields of one invoice, keyed by InvoiceSerial and FiscalYear. The short-named
 * fields are kept as given, and all but two of them are strings.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

public sealed class TaxInfoDto
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
    public string Tins { get; set; }
    public short Ft { get; set; }
    public byte Tob { get; set; }
    public string Tinb { get; set; }
    public string Bpn { get; set; }
    public string Scln { get; set; }
    public string Scc { get; set; }
    public string Crn { get; set; }
    public string Billid { get; set; }
    public string Sbc { get; set; }
    public string Bbc { get; set; }
    public string Cdcn { get; set; }
    public string Cdcd { get; set; }
}
