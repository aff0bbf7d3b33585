/*
 * Gives a price for a product Id in one unit.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductPriceOnlyDto
{
    public string Id { get; set; }
    public long UnitCode { get; set; }
    public decimal Price { get; set; }
}
