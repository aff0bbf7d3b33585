/*
 * One user account entry with session, LockSerial, identity, contact and Introducer fields, an
 * IsSelected flag and an IsLoginWithEmail flag. ChangeForgetPasswordParamModel carries one of
 * these as its User.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class ForgetListUser
{
    public string SessionId { get; set; }
    public string LockSerial { get; set; }
    public string UserCode { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string Mobile { get; set; }
    public bool IsSelected { get; set; }
    public string Introducer { get; set; }
    public string Email { get; set; }
    public bool IsLoginWithEmail { get; set; }
}
