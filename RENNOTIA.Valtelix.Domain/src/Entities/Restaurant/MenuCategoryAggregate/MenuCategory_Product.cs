using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuCategoryAggregate;

/// <summary>
/// A product shown in a menu category, stored in Res_MenuCategory_Product, with its colour and its
/// place (OrderNo) in the category.
/// </summary>
[Table("Res_MenuCategory_Product")]
public class MenuCategory_Product
{
    public short MenuCategoryCode { get; set; }
    public long ProductCode { get; set; }
    public string? Color { get; set; }
    public int OrderNo { get; set; }

    public MenuCategory_Product()
    {
    }

    public MenuCategory_Product(short menuCategoryCode, long productCode, string? color, int orderNo)
    {
        MenuCategoryCode = menuCategoryCode;
        ProductCode = productCode;
        Color = color;
        OrderNo = orderNo;
    }
}
