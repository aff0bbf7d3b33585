/*
 * Adds the long serial of the payment being changed to every CreatePaymentVm field.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Payment;

public sealed class UpdatePaymentVm : CreatePaymentVm
{
    public long Serial { get; set; }
}
