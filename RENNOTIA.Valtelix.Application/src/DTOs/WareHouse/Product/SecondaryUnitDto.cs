/*
 * Returns a secondary unit of a product with its Ratio, optional weight and volume, and flags;
 * ProductCode ties it to its product.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class SecondaryUnitDto
{
    public string Name { get; set; }
    public long Code { get; set; }
    public decimal Ratio { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }
    public long ProductCode { get; set; }
    public bool IsVariableRate { get; set; }
    public bool IsDefault { get; set; }
}
