/*
 * Groups digital menu category items with an optional selected category. Mode starts at -1, Style
 * at Normal, and Items as an empty list.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

public class DigitalMenuCategory
{
    public short? SelectedCategory { get; set; }
    public short Mode { get; set; } = -1;
    public CategoryStyle Style { get; set; } = CategoryStyle.Normal;
    public List<DigitalMenuCategoryItem> Items { get; set; } = [];
}
