/*
 * Wraps a single SessionId string.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class SessionIdParamModel
{
    public string SessionId { get; set; }
}
