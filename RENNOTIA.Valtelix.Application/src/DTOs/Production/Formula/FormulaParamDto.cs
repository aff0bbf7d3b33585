namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula;

/// <summary>
/// Input for a formula: its name, product and optional property, unit, summary, optional store and
/// a Version string.
/// </summary>
public class FormulaParamDto
{
    public string Name { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public long UnitCode { get; set; }
    public string Summary { get; set; }

    public long? StoreCode { get; set; }

    public string Version { get; set; }
}
