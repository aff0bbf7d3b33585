/*
 * Identifies a product by its string Id together with a long unit code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductPriceOnlyParamDto
{
    public string Id { get; set; }
    public long UnitCode { get; set; }
}
