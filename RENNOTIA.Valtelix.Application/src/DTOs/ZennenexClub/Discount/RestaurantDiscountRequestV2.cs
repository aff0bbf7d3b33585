/*
 * Discount request shapes: a base request with price, code, phone and club token, and a restaurant
 * variant that adds the order.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;

public class BaseDiscountRequest
{
    public int TotalPrice { get; set; }
    public string DiscountCode { get; set; }
    public string Phone { get; set; }
    public string ZennenexToken { get; set; }
}

public class RestaurantDiscountRequestV2 : BaseDiscountRequest
{
    public ZennenexOrderDto Order { get; set; }
}
