/*
 * Where a basket action started; Unknown sits apart at 99.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public enum BasketActionSource
{
    ProductCategoryPage = 1,
    SearchPage = 2,
    BasketPage = 3,
    ProductPage = 4,
    Unknown = 99
}
