/*
 * Club-group periods numbered 4 to 7, the same values as Daily through Yearly in TimeIntervals.
 */
using System.ComponentModel;

namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

public enum TimeIntervalForClubGroup
{
    [Description("روز")]
    Daily = 4,
    [Description("هفته")]
    Weekly = 5,
    [Description("ماه")]
    Monthly = 6,
    [Description("سال")]
    Yearly = 7
}
