/*
 * One order line: category id as text, ware name, price as a long, and an integer quantity.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;

public class ZennenexOrderDetailDto
{
    public string WareCategoryId { get; set; }
    public string WareName { get; set; }
    public long WarePrice { get; set; }
    public int WareQuantity { get; set; }
}
