namespace RENNOTIA.Valtelix.Domain.Dtos;

/// <summary>
/// Values of a stock unit as the create and update unit commands hand them to the Unit entity. A
/// null or non-positive Code marks a new unit.
/// </summary>
public class UnitParamDto
{
    public long? Code { get; set; }
    public string Name { get; set; } = null!;
    public int DecimalCount { get; set; }
    public string? Summary { get; set; }
    public int? TaxEquivalentCode { get; set; }
}
