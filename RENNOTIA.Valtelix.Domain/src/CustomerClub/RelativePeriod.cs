/*
 * Relative look-back windows; None is 0, the default of an unset field.
 */
namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

public enum RelativePeriod
{
    None = 0,
    LastDay = 1,
    LastWeek = 2,
    LastMonth = 3,
    LastThreeMonths = 4
}
