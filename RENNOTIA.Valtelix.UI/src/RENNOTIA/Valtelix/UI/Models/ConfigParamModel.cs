/*
 * One named setting: a Param key, its Value and a Tozihat text.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class ConfigParamModel
{
    public string Param { get; set; }
    public string Value { get; set; }
    public string Tozihat { get; set; }
}
