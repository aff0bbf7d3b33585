/*
 * Input for a modifier without a Code, carrying its selection rules and its options as
 * ModifierDetailParamDto items.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;

public class ModifierParamDto
{
    public string Name { get; set; }
    public bool IsAutoOpening { get; set; }
    public bool IsMultipleSelectable { get; set; }
    public string Summary { get; set; }
    public byte? MinSelectCount { get; set; }
    public byte? MaxSelectCount { get; set; }
    public IEnumerable<ModifierDetailParamDto> Details { get; set; }
}
