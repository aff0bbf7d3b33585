/*
 * Carries the same fields as CreateWalletVm plus the long Code of the wallet to change; Type is a
 * raw int, not an enum.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Wallet;

public sealed class UpdateWalletVm
{
    public long Code { get; set; }
    public string Name { get; set; }
    public long BankAccountCode { get; set; }
    public int Type { get; set; }
    public string MobileNo { get; set; }
    public string Summary { get; set; }
}
