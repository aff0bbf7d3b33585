/*
 * Wraps one long fund transfer request code.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.FundTransferRequest;

public sealed class FundTransferRequestCodeVm
{
    public long Code { get; set; }
}
