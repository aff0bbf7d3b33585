/*
 * Parameter shape for a payment: summary, date, optional number and the PaymentItemCommandDto
 * lines.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentParamDto
{
    public string Summary { get; set; }

    public DateTime Date { get; set; }

    public long? Number { get; set; }

    public IEnumerable<PaymentItemCommandDto> Items { get; set; }
}
