/*
 * Short wallet entry holding only its code, name and Key.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;

public class WalletItemDto
{
    public long Code { get; set; }
    
    public string Name { get; set; }    
    
    public string Key { get; set; }
}
