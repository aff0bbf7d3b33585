/*
 * Describes a wallet: code, name, mobile number, summary, linked bank account code and name, a
 * numeric Type with TypeName, an active flag, Key, a State string and a currency type code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;

public sealed class WalletDto
{
    public long Code { get; set; }

    public string Name { get; set; }
    
    public string MobileNo { get; set; }
    
    public string Summary { get; set; }

    public long BankAccountCode { get; set; }

    public string BankAccountName { get; set; }
    
    public int Type { get; set; }
    
    public string TypeName { get; set; }

    public bool IsActive { get; set; }

    public string Key { get; set; }

    public string State { get; set; }

    public long CurrencyTypeCode { get; set; }
}
