namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Identifies an invoice by its serial paired with a fiscal year.
/// </summary>
public class InvoiceSerialDataDto
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
}
