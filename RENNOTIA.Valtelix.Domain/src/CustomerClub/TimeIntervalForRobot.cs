/*
 * Robot interval units numbered 1 to 3, unlike TimeIntervals, where Minutes is 2.
 */
using System.ComponentModel;

namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

public enum TimeIntervalForRobot
{
    [Description("دقیقه\u200C")]
    Minutes = 1,
    [Description("ساعت")]
    Hourly = 2,
    [Description("روز")]
    Day = 3
}
