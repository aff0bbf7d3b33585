/*
 * Wraps the long serial of one receipt.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Receipt;


public sealed class GetReceiptVm
{
    public long Serial { get; set; }
}
