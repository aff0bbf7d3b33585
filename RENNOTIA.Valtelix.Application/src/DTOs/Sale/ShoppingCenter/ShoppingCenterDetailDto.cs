/*
 * Pairs an optional ShoppingCenterDto with its optional user codes.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;

public sealed class ShoppingCenterDetailDto
{
    public ShoppingCenterDto? ShoppingCenter { get; set; }
    public IEnumerable<int>? UserCodes { get; set; }
}
