/*
 * Pairs a token string with a group name, with no behaviour.
 */
namespace RENNOTIA.Shared.Common.Models
{
    public class UserOnlineModel
    {
        public string Token { get; set; }
        public string Group { get; set; }
    }
}
