namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula;

/// <summary>
/// Has the same fields as FormulaSupplyParamDto plus an optional int AbsorptionPercent, but does
/// not inherit from it.
/// </summary>
public class FormulaWasteParamDto
{
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public long UnitCode { get; set; }
    public decimal Qty { get; set; }
    public long StoreCode { get; set; }
    public string Summary { get; set; }
    public string Price { get; set; }
    public long? Code { get; set; }
    public int? AbsorptionPercent { get; set; }
}
