namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;

/// <summary>
/// This DTO response only main properties Unit
/// </summary>
public class UnitItemsDto
{
    /// <summary>
    /// Only code, name and decimal count.
    /// </summary>
    public long Code { get; set; }
    public string Name { get; set; }
    public int DecimalCount { get; set; }
}
