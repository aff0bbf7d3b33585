/*
 * Modifier fields without the select counts, general flag or option list that ModifierDto carries.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;

public class ModifierHeaderDto
{
    public short Code { get; set; }
    public string Name { get; set; }
    public bool IsAutoOpening { get; set; }
    public bool IsMultipleSelectable { get; set; }
    public string Summary { get; set; }
}
