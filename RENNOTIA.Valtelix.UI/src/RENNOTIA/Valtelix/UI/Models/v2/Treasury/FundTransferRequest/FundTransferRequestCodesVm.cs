/*
 * Wraps a sequence of long fund transfer request codes.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.FundTransferRequest;

public sealed class FundTransferRequestCodesVm
{
    public IEnumerable<long> Codes { get; set; }
}
