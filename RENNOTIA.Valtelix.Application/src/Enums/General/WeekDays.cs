/*
 * Friday is 1, and the days run in order to thursday at 7.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum WeekDays
{
    Friday = 1,
    Saturday = 2,
    Sunday = 3,
    Monday = 4,
    Tuesday = 5, 
    Wednesday = 6,
    thursday = 7
}
