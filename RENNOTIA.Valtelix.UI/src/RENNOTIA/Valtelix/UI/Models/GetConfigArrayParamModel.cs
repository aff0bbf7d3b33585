/*
 * Holds the config NameList to look up; extDb is false unless set.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class GetConfigArrayParamModel
{
    public List<string> NameList { get; set; }
    public bool extDb { get; set; } = false;
}
