/*
 * Daily is 1 through Once at 4; the default 0 is unnamed.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum CycleType
{
    Daily = 1,
    Weekly = 2,
    Monthly = 3,
    Once = 4
}
