/*
 * Carries a menu with its price list type code and active flag. Categories has no default, so
 * readers must handle null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

public class MenuDto
{
    public short Code { get; set; }
    public string? Name { get; set; }
    public short PriceListTypeCode { get; set; }
    public string? Summary { get; set; }
    public bool IsActive { get; set; }
    public IEnumerable<MenuMenuCategoryDto>? Categories { get; set; }
}
