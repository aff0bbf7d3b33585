/*
 * Holds TempTryLogin, TempRouteSerial and a nullable CheckByUserName flag.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class InfoDynamicModel
{
    public int TempTryLogin { get; set; }
    public string TempRouteSerial { get; set; }
    public bool? CheckByUserName { get; set; }
}
