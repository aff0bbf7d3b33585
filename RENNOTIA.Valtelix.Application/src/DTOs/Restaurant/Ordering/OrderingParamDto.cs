/*
 * Input for an order: an OrderingType, items and an optional settlement. It also has separate
 * optional sections for hall, delivery, take-away and reserve details, plus auto-print flags.
 */
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class OrderingParamDto
{
    public OrderingType Type { get; set; }
    /// <summary>
    /// Defaults to true, so a caller that leaves it out sends a confirmed order.
    /// </summary>
    public bool IsConfirm { get; set; } = true;
    public int? Pager { get; set; }
    public short? OrderingChannelCode { get; set; }
    /// <summary>
    /// Non-null while OrderingChannelCode is nullable, so an unset sale model reads as 0.
    /// </summary>
    public short SaleModelCode { get; set; }
    public long? AudienceCode { get; set; }
    public string? Summary { get; set; }
    public IEnumerable<OrderingItemParamDto>? Items { get; set; }
    public SettlementOrderingParamDto? Settlement { get; set; }
    public HallOrderingParamDto? HallOrdering { get; set; }
    public DeliveryOrderingParamDto? DeliveryOrdering { get; set; }
    public TakeAwayOrderingParamDto? TakeAwayOrdering { get; set; }
    public ReserveOrderingParamDto? ReserveOrdering { get; set; }  
    public long? BaseCode { get; set; }
    public bool IsStoreAutoPrint { get; set; }
    public bool IsCashDeskAutoPrint { get; set; }
}
