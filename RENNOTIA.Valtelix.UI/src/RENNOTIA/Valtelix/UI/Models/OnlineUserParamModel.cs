/*
 * Identifies an online user by SessionId, LockSerial and UserCode, with an optional serverIndex.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class OnlineUserParamModel
{
    public string SessionId { get; set; }
    public string LockSerial { get; set; }
    public long UserCode { get; set; }
    public int? serverIndex { get; set; }
}
