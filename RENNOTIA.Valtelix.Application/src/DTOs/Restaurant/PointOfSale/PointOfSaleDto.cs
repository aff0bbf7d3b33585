/*
 * Point of sale header plus the user, pos and wallet ID lists linked to it.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;

public class PointOfSaleDto : PointOfSaleHeaderDto
{
    public IEnumerable<int> Users { get; set; }

    public IEnumerable<long> Pos { get; set; }

    public IEnumerable<long> Wallets { get; set; }
}
