namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds the same serial and fiscal year pair as InvoiceSerialDataDto, declared in reverse order.
/// </summary>
public class MergeOrderDto
{
    public short FiscalYear { get; set; }
    public long InvoiceSerial { get; set; }
}
