/*
 * Reports the discount for one phone: total, used and remaining amounts, all as whole numbers.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;

public class RestaurantDiscountResultDto
{
    public string Phone { get; set; }
    public int TotalDiscount { get; set; }
    public int UsedDiscount { get; set; }
    public int RemainDiscount { get; set; }
}
