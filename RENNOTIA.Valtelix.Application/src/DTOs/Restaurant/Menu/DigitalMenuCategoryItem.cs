/*
 * One entry in a digital menu's category list: a code, an optional name and thumbnail name, and a
 * product count.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

public class DigitalMenuCategoryItem
{
    public short CategoryCode { get; set; }
    public string? CategoryName { get; set; }
    public string? CategoryPicThumbName { get; set; }
    public int ProductCount { get; set; }
}
