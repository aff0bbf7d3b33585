/*
 * Returns a modifier with its selection rules and its options as ModifierDetailDto items.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;

public class ModifierDto
{
    public short Code { get; set; }
    public string Name { get; set; }
    public bool IsAutoOpening { get; set; }
    public bool IsMultipleSelectable { get; set; }
    public bool IsGeneral { get; set; }
    public string Summary { get; set; }
    /// <summary>
    /// Byte keeps both counts within 0 to 255; either may be null.
    /// </summary>
    public byte? MinSelectCount { get; set; }
    public byte? MaxSelectCount { get; set; }
    public IEnumerable<ModifierDetailDto> Details { get; set; }
}
