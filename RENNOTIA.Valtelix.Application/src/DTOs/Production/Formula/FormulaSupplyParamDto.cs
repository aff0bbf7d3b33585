namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula;

/// <summary>
/// Input for one formula supply line: product and optional property, unit, decimal quantity, store,
/// summary and optional Code.
/// </summary>
public class FormulaSupplyParamDto
{
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public long UnitCode { get; set; }
    public decimal Qty { get; set; }
    public long StoreCode { get; set; }
    public string Summary { get; set; }
    /// <summary>
    /// Price is a string here, not a decimal as Qty is.
    /// </summary>
    public string Price { get; set; }
    public long? Code { get; set; }
}
