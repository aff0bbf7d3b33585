namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

/// <summary>
/// An extra unit for a product, related to the main unit by Ratio.
/// </summary>
public class SecondaryUnitCommandDto
{
    public long Code { get; set; }
    /// <summary>
    /// Number of main units in one of this unit, e.g. a box of 12 pieces has Ratio 12.
    /// </summary>
    public decimal Ratio { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }
    /// <summary>
    /// When set, the ratio is not fixed and may change per use.
    /// </summary>
    public bool IsVariableRate { get; set; }
    public bool IsDefault { get; set; }//use if is not main unit in invoices
}
