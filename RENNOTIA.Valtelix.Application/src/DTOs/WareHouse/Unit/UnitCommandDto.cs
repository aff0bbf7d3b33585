/*
 * Input for a unit. DecimalCount defaults to 3 when not supplied, and the tax equivalent is
 * optional.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;

public class UnitCommandDto
{
    public string Name { get; set; }
    public int DecimalCount { get; set; } = 3;
    public string? Summary { get; set; }

    public int? TaxEquivalentCode { get; set; }
}
