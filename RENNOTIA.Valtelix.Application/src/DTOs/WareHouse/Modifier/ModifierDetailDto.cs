/*
 * One option within a modifier, linked back through ModifierCode and carrying the modifier's
 * HeaderName, its price and a default flag.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;

public class ModifierDetailDto
{
    public string HeaderName { get; set; }
    public short ModifierCode { get; set; }
    public short Code { get; set; }
    public string Name { get; set; }
    public decimal Price { get; set; }
    public bool IsDefault { get; set; }
    public string Summary { get; set; }
}
