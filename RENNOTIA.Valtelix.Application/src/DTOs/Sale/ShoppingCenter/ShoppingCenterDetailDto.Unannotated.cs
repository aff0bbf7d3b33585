/*
 * Pairs a shopping center with the integer codes of its users.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;

public sealed class ShoppingCenterDetailDto
{
    public ShoppingCenterDto ShoppingCenter { get; set; }
    public IEnumerable<int> UserCodes { get; set; }
}
