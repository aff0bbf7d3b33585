/*
 * Holds an SMS Pattern and its Parameter strings as an array.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class SmsParamModel
{
    public string Pattern { get; set; }
    public string[] Parameter { get; set; }
}
