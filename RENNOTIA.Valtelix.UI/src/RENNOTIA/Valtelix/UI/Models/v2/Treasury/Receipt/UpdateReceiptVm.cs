/*
 * Adds the long serial of the receipt being changed to every CreateReceiptVm field.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Receipt;

public sealed class UpdateReceiptVm : CreateReceiptVm
{
    public long Serial { get; set; }
}
