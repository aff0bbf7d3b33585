/*
 * Wraps a single Language string.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class LanguageParamModel
{
    public string Language { get; set; }
}
