/*
 * Wraps a single Token string.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class UserTokenParamModel
{
    public string Token { get; set; }
}
