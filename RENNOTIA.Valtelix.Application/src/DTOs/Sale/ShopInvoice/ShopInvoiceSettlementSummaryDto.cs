/*
 * Totals over a set of invoices: net, discount, value-added, cash, POS and paid sums, plus
 * InvoiceCount. All are stored values, not computed here.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceSettlementSummaryDto
{
    public decimal SumNetPrice { get; set; }
    public decimal SumDiscount { get; set; }
    public decimal SumValueAdded { get; set; }
    public decimal SumCash { get; set; }
    public decimal SumPos { get; set; }
    public decimal SumPay { get; set; }
    public int InvoiceCount { get; set; }
}
