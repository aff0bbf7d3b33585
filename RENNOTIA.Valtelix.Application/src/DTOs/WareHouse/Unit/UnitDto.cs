/*
 * Unit read model: code, name, decimal count defaulting to 3, optional summary, and an optional
 * tax-equivalent code with its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;

public class UnitDto
{
    public long Code { get; set; }

    public string Name { get; set; }
    public int DecimalCount { get; set; } = 3;
    public string? Summary { get; set; }

    public int? TaxEquivalentCode { get; set; }

    public string? TaxEquivalentName { get; set; }

}
