/*
 * Describes an alarm schedule: a local date range and time strings, a month count, a cycle type,
 * and optional repeat and on-error repeat values. It also holds the last run as a local date and
 * time, weekdays as both a list and a string, and an optional next-execute minutes value.
 */
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.General;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Alarm;

public class AlarmDto
{
    public long Code { get; set; }

    public string FromDateLocal { get; set; }

    public string ToDateLocal { get; set; }

    public string FromTime { get; set; }

    public string ToTime { get; set; }

    public short MonthCount { get; set; }

    public short CycleType { get; set; }

    public short? OnErrorRepeatTimeValue { get; set; }

    public short? OnErrorRepeatTimeUnit { get; set; }

    public short? RepeatTime { get; set; }

    public short? RepeatValue { get; set; }

    public string LastExecuteDateLocal { get; set; }

    public string LastExecuteTime { get; set; }

    public List<WeekDays> WeekDays { get; set; }

    public string WeekDaysStr { get; set; }

    public int? NextExecuteMinutes { get; set; }
}
