/*
 * Condensed invoice header with serial, date, correspondent national code, net price, toll, tax,
 * and an optional tax template and type.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

public class InvoiceHeader1Dto
{
    public long Serial { get; set; }
    public DateTime Date { get; set; }
    public string CorrespondentNationalCode { get; set; }
    public decimal NetPrice { get; set; }
    public decimal Toll { get; set; }
    public decimal Tax { get; set; }
    public int? TaxPayersInvoiceTemplate { get; set; }
    public int? TaxPayersInvoiceType { get; set; }
}
