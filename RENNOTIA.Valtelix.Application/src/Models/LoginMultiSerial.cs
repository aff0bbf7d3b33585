/*
 * One serial entry of a multi-serial login: serial, expiry flag, expiry date text, account name
 * and portal key.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class LoginMultiSerial
{
    public string Serial { get; set; }
    public bool IsExpiredDate { get; set; }
    public string ExpireDate { get; set; }
    public string AccountName { get; set; }
    public string PortalKey { get; set; }
}
