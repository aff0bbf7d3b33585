/*
 * Wraps one session id string.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2
{
    public class SessionIdVm
    {
        public string SessionId { get; set; }
    }
}
