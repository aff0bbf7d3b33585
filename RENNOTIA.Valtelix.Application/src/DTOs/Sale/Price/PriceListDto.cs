namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Price;

/// <summary>
/// One row of the product price list: a product (with its property, if any) in one of its units,
/// with the seven prices Price0 to Price6. A price that was never set reads as 0.
/// </summary>
public class PriceListDto
{
    /// <summary>
    /// Code of the Sl_PriceList row; null while no price has been saved for this product and unit.
    /// </summary>
    public long? Code { get; set; }
    public string ProductName { get; set; }
    public long ProductCode { get; set; }
    public long? PropertyCode { get; set; }
    /// <summary>
    /// The product's identifier, followed by "-" and the property code for a property row.
    /// </summary>
    public string ProductId { get; set; }
    public long ProductGroupCode { get; set; }
    public string ProductGroupName { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public int? UnitDecimalCount { get; set; }
    public long? MainUnitCode { get; set; }
    /// <summary>
    /// How many main units one of this unit holds; null for the main unit itself.
    /// </summary>
    public decimal? UnitRatio { get; set; }
    public decimal Price0 { get; set; }
    public decimal Price1 { get; set; }
    public decimal Price2 { get; set; }
    public decimal Price3 { get; set; }
    public decimal Price4 { get; set; }
    public decimal Price5 { get; set; }
    public decimal Price6 { get; set; }
}
