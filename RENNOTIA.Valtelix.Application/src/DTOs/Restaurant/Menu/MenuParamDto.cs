namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// Holds a menu's name, price list type code, active flag and summary, with no code of its own.
/// </summary>
public class MenuParamDto
{
    public string? Name { get; set; }
    public short PriceListTypeCode { get; set; }
    public bool IsActive { get; set; }
    public string? Summary { get; set; }
}
