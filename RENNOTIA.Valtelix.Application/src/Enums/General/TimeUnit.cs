/*
 * Minutes is 1, Hour 2 and Day 3; 0 has no member.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum TimeUnit
{
    Minutes = 1,
    Hour = 2,
    Day = 3
}
