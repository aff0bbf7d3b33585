/*
 * Wraps the long serial of one payment.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Payment;

public sealed class GetPaymentVm
{
    public long Serial { get; set; }
}
