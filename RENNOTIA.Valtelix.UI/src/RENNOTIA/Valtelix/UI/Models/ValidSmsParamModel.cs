/*
 * Wraps a single int SmsCode.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class ValidSmsParamModel
{
    public int SmsCode { get; set; }
}
