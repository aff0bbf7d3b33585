namespace RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;

/// <summary>
/// A unit a product can also be counted in, with its ratio to the main unit.
/// </summary>
public class ProductSecondaryUnit
{
    public long ProductCode { get; set; }
    public long UnitCode { get; set; }
    public decimal Ratio { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }
    public bool IsVariableRate { get; set; }
    public bool IsDefault { get; set; }

    public ProductSecondaryUnit()
    {
    }

    public ProductSecondaryUnit(long productCode, long unitCode, decimal ratio, decimal? weight, decimal? volume,
        bool isVariableRate, bool isDefault)
    {
        ProductCode = productCode;
        UnitCode = unitCode;
        Ratio = ratio;
        Weight = weight;
        Volume = volume;
        IsVariableRate = isVariableRate;
        IsDefault = isDefault;
    }
}
