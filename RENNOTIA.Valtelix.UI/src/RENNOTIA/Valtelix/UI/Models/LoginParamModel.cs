/*
 * Login request with credentials, a Captcha and its CaptchaId, Info, Lang, a Server and an
 * optional WebUserId. RegistrationSystem device details start as an empty instance rather than
 * null.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models;

public class LoginParamModel
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public string Captcha { get; set; }
    public string CaptchaId { get; set; }
    public string Info { get; set; }
    public string Lang { get; set; }
    public DeviceDetailsModel RegistrationSystem { get; set; } = new();
    public string Server { get; set; }
    public int? WebUserId { get; set; }
}
