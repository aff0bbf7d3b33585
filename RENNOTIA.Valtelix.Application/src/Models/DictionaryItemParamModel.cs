/*
 * Pairs a dictionary token code with its translated text.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.Models;

public class DictionaryItemParamModel
{
    public long TokenCode { get; set; }
    public string Translate { get; set; }
}
