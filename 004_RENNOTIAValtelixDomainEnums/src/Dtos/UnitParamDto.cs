namespace RENNOTIA.Valtelix.Domain.Dtos;

/// <summary>
/// What a unit of measure is built from, mapped from the create and update commands. Code is
/// null for a new unit.
/// </summary>
public class UnitParamDto
{
    public long? Code { get; set; }
    public string Name { get; set; }
    public int DecimalCount { get; set; }
    public string Summary { get; set; }
    public int? TaxEquivalentCode { get; set; }
}
