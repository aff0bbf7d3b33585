namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Keysan;

/// <summary>
/// One payment of an invoice for tax submission, filled from a TaxPayment row. The numbers are
/// sent as text, and a field with no value is null.
/// </summary>
public class KeysanInvoicePeymentDto
{
    public decimal PaymentAmount { get; set; }
    public int? PaymentMethod { get; set; }
    public string? SwitchNumber { get; set; }
    public string? AcceptanceNumber { get; set; }
    public string? TerminalNumber { get; set; }
    public string? TraceNumber { get; set; }
    public string? PayerNationalCode { get; set; }
    public string? PayerCardNumber { get; set; }
}
