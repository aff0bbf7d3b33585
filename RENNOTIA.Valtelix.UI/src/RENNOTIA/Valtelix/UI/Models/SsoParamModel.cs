using RENNOTIA.Valtelix.Application.Enums;

namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// Single sign-on request; WebUserCode defaults to "0" and the module to AqlValtelix.
/// </summary>
public class SsoParamModel
{
    public string Code { get; set; }
    public string MobileNo { get; set; }
    public string State { get; set; }
    public string SelectedLockSerial { get; set; } = "";
    public string WebUserCode { get; set; } = "0";
    public ValtelixModule Module { get; set; } = ValtelixModule.AqlValtelix;
    public string ClientId { get; set; }
    public string RedirectUri { get; set; }
}
