/*
 * Holds Lang, TimeZone, a DateTime kept as text, and an IsPersianNumber flag.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class TimeZoneParamModel
{
    public string Lang { get; set; }
    public string TimeZone { get; set; }
    public string DateTime { get; set; }
    public bool IsPersianNumber { get; set; }
}
