/*
 * Holds the current, new and confirmation passwords, plus a Server that is null by default.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class ChangeUserPasswordParamModel
{
    public string CurrentPassword { get; set; }
    public string NewPassword { get; set; }
    public string ConfirmNewPassword { get; set; }
    public string Server { get; set; } = null;
}
