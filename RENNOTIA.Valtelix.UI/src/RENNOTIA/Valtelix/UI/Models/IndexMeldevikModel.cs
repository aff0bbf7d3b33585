/*
 * Holds the days until expiry and the expiry date as preformatted strings, with an integer count
 * of online users.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class IndexMeldevikModel
{
    public string ExpireDayCount { get; set; }
    public string ExpireDate { get; set; }
    public int OnlineUserCount { get; set; }
}
