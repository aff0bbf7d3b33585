/*
 * Holds one price-list command: a product, an optional property and a unit, plus seven decimal
 * prices numbered Price0 through Price6.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Price;

public class PriceListCommandDto
{
    public long ProductCode { get; set; }
    /// <summary>
    /// Nullable, so a price row can be given with no property, unlike the product and unit codes,
    /// which default to 0.
    /// </summary>
    public long? PropertyCode { get; set; }
    public long UnitCode { get; set; }
    public decimal Price0 { get; set; }
    public decimal Price1 { get; set; }
    public decimal Price2 { get; set; }
    public decimal Price3 { get; set; }
    public decimal Price4 { get; set; }
    public decimal Price5 { get; set; }
    public decimal Price6 { get; set; }
}
