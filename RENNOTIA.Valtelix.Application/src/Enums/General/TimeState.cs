/*
 * After is 1 and Before is 2; the default 0 is neither.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum TimeState
{
    After = 1,
    Before = 2
}
