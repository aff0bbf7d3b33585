namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula;

/// <summary>
/// Read model of one formula waste line, with store, product, group and unit names, the unit's
/// decimal count, quantity, a string price and an optional absorption percent.
/// </summary>
public class FormulaWasteDto
{
    public long Code { get; set; }
    public long Index { get; set; }
    public long StoreCode { get; set; }
    public string StoreName { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string ProductName { get; set; }
    public string ProductId { get; set; }
    public long ProductGroupCode { get; set; }
    public string ProductGroupName { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public long UnitDecimalCount { get; set; }
    public decimal Qty { get; set; }
    /// <summary>
    /// Price is held as a string while Qty is a decimal.
    /// </summary>
    public string Price { get; set; }
    public string Summary { get; set; }
    public int? AbsorptionPercent { get; set; }
}
