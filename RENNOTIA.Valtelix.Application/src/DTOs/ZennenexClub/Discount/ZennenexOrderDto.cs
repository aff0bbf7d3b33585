/*
 * Holds an order's total price and its line items.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;

public class ZennenexOrderDto
{
    /// <summary>
    /// Starts with an empty list, so callers can add lines without a null check.
    /// </summary>
    public ZennenexOrderDto()
    {
        OrderDetails = new List<ZennenexOrderDetailDto>();
    }

    public long TotalPrice { get; set; }
    public List<ZennenexOrderDetailDto> OrderDetails { get; set; }
}
