/*
 * Extends the lite menu price row with a Style that defaults to InCategory and a Mode that
 * defaults to -1.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

public class MenuProductPriceLiteDigitalDto : MenuProductPriceLiteDto
{
    public ProductStyle Style { get; set; } = ProductStyle.InCategory;
    public short Mode { get; set; } = -1;
}
