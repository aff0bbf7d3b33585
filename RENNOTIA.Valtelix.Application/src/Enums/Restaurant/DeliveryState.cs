/*
 * New is 1, Waiting 2 and Delivered 3; the default 0 is unnamed.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Restaurant;

public enum DeliveryState
{
    New  = 1,
    Waiting = 2,
    Delivered = 3
}
