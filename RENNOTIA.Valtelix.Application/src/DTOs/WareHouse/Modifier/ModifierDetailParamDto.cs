/*
 * Input form of a modifier option; it has no ModifierCode, as it travels inside
 * ModifierParamDto.Details.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;

public class ModifierDetailParamDto
{
    public short Code { get; set; }
    public string Name { get; set; }
    public decimal Price { get; set; }
    public bool IsDefault { get; set; }
    public string Summary { get; set; }
}
