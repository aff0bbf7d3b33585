/*
 * Parameter shape for a wallet: name, bank account code, int Type, mobile number and summary, with
 * no currency or active flag.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;

public class WalletParamDto
{
    public string Name { get; set; }

    public long BankAccountCode { get; set; }

    public int Type { get; set; }

    public string MobileNo { get; set; }

    public string Summary { get; set; }
}
