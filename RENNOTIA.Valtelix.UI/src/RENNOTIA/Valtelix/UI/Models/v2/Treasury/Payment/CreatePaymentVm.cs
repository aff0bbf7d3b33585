/*
 * Holds a payment header (summary, local date, optional number) and its PaymentItemVm lines;
 * UpdatePaymentVm adds a serial.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Payment;
public class CreatePaymentVm
{
    public string Summary { get; set; }
    public string DateLocal { get; set; }
    public long? Number { get; set; }
    public IEnumerable<PaymentItemVm> Items { get; set; }
}
