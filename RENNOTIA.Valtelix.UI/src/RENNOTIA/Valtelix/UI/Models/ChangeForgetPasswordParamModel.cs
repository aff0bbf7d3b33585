/*
 * Pairs a new Password with a ForgetListUser and a Server, both null by default.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class ChangeForgetPasswordParamModel
{
    public string Password { get; set; }
    public ForgetListUser User { get; set; } = null;
    public string Server { get; set; } = null;
}
