/*
 * Holds the Search text, an IsUserName flag and a Server name.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class SearchUserAccountParamModel
{
    public bool IsUserName { get; set; }
    public string Search { get; set; }
    public string Server { get; set; }
}
