/*
 * Reports whether an invoice serial is certained, along with its date, its time as text and its
 * tax payer tracking id.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

public class SerialCertainedDto
{
    public long Serial { get; set; }
    public bool IsCertained { get; set; }
    public DateTime Date { get; set; }
    public string Time { get; set; }
    public string TaxPayersTrackingId { get; set; } // شماره پیگیری مالیاتی
}
