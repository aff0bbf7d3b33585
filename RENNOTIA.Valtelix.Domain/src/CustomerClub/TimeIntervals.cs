/*
 * Time units from seconds to years, numbered 1 to 7, with Persian Description labels.
 */
using System.ComponentModel;

namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

public enum TimeIntervals
{
    [Description("ثانیه")]
    Seconds = 1,
    /// <summary>
    /// This label ends in a zero-width non-joiner (U+200C).
    /// </summary>
    [Description("دقیقه\u200C")]
    Minutes = 2,
    [Description("ساعت")]
    Hourly = 3,
    [Description("روز")]
    Daily = 4,
    [Description("هفته")]
    Weekly = 5,
    [Description("ماه")]
    Monthly = 6,
    [Description("سال")]
    Yearly = 7
}
