namespace RENNOTIA.Valtelix.Application.DTOs.Calculator;

/// <summary>
/// Amounts of one invoice line: base (price and modifier times quantity), discount, net after
/// discount, tax and toll on the net, and their total.
/// </summary>
public class InvoiceLineResult
{
    public decimal BaseAmount { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal NetAmount { get; set; }
    public decimal TaxAmount { get; set; }
    public decimal TollAmount { get; set; }
    public decimal TotalAmount { get; set; }
}
