/*
 * Aggregates taxpayer invoices into a count and price, net, value-added and discount sums, with
 * last-sent and last-invoice local dates and a date error string.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

public class TaxPayersInvoicesSummaryDto {
    public int InvoiceCount { get; set; }
    public decimal SumPrice { get; set; }
    public decimal SumNetPrice { get; set; }
    public decimal SumValueAdded { get; set; }
    public decimal SumDiscount { get; set; }
    public string LastSentInvoiceDateLocal { get; set; }
    public string LastInvoiceDateLocal { get; set; }
    public string MinDateError { get; set; }
}
