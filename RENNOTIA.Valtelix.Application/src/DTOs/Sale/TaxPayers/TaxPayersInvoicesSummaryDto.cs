/*
 * Holds the result of sending one invoice, keyed by reference number and by invoice serial and
 * type. Also holds a summary of invoice totals, with the dates of the last invoice and last sent
 * invoice kept as local date strings.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

public class SendInvoiceResultDto
{
    public string ReferenceNumber { get; set; } = null!;
    public long FactorSerial { get; set; }
    public int FactorType { get; set; }
    public string Description { get; set; } = null!;
    public string Title { get; set; } = null!;
    /// <summary>
    /// CommodityCode is the only string here with no null! initializer, so it can be null.
    /// </summary>
    public string CommodityCode { get; set; }
    public string TaxId { get; set; } = null!;
}

public class TaxPayersInvoicesSummaryDto
{
    public int InvoiceCount { get; set; }
    public decimal SumPrice { get; set; }
    public decimal SumNetPrice { get; set; }
    public decimal SumValueAdded { get; set; }
    public decimal SumDiscount { get; set; }
    public string LastSentInvoiceDateLocal { get; set; }
    public string LastInvoiceDateLocal { get; set; }
    public string MinDateError { get; set; }
}
