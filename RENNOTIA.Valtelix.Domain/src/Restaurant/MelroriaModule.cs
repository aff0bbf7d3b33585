/*
 * Restaurant modules held in a byte; the default 0 names none.
 */
namespace RENNOTIA.Valtelix.Domain.Enums.Restaurant;

public enum MelroriaModule : byte
{
    DigitalMenu = 1,
    PosWaiter = 2
}
