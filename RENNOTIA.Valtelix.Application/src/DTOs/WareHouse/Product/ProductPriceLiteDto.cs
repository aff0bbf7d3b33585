/*
 * Gives a product's Id, Name and Code with a single Price.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public sealed class ProductPriceLiteDto
{
    public string Id { get; set; }
    public string Name { get; set; }
    public long Code { get; set; }
    public decimal Price { get; set; }
}
