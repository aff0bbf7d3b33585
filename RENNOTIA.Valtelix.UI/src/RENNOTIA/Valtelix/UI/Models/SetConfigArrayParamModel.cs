/*
 * Holds a list of ConfigParamModel entries; extDb is false unless set.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class SetConfigArrayParamModel
{
    public List<ConfigParamModel> ConfigList { get; set; }
    public bool extDb { get; set; } = false;
}
