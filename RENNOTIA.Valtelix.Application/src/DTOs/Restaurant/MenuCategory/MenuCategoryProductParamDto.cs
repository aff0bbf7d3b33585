/*
 * Pairs a product code with an optional color.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;

public class MenuCategoryProductParamDto
{
    public long Code { get; set; }
    public string? Color { get; set; }
}
