/*
 * Holds a new wallet's name, linked bank account code, numeric type, mobile number and summary.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Wallet;

public sealed class CreateWalletVm
{
    public string Name { get; set; }
    public long BankAccountCode { get; set; }
    public int Type { get; set; }
    public string MobileNo { get; set; }
    public string Summary { get; set; }
}
