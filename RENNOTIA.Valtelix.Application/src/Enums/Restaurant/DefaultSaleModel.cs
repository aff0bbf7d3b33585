/*
 * Delivery is 1, Hall 2 and Takeaway 3; the default 0 is unnamed.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Restaurant;

public enum DefaultSaleModel
{
    Delivery = 1,
    Hall = 2,
    Takeaway = 3
}
