/*
 * Request body for creating an order: ordering type, channel, sale model, optional audience, pager
 * and summary, the item lines and settlement, and four per-type detail blocks for hall, delivery,
 * take-away and reserve. Nullable codes such as BaseCode, FactorCode, FiscalYear and ReserveCode
 * may be left null. Two flags ask for automatic printing at the cash desk and the store.
 */
using RENNOTIA.Valtelix.Application.Enums.Restaurant;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class CreateOrderingDataDto
{
    public OrderingType Type { get; set; }

    public int? Pager { get; set; }

    public short OrderingChannelCode { get; set; }

    public short SaleModelCode { get; set; }

    public long? AudienceCode { get; set; }

    public string? Summary { get; set; }

    public IEnumerable<CreateOrderingItemDataDto> Items { get; set; }

    public SettlementOrderingDataDto Settlement { get; set; }

    /// <summary>
    /// The four per-type blocks sit side by side. Nothing in this class ties the block that is
    /// filled to Type.
    /// </summary>
    public CreateHallOrderingDataDto HallOrdering { get; set; }

    public CreateDeliveryOrderingDataDto DeliveryOrdering { get; set; }

    public CreateTakeAwayOrderingDataDto TakeAwayOrdering { get; set; }

    public CreateReserveOrderingDataDto ReserveOrdering { get; set; }

    public long? BaseCode { get; set; }

    public long? FactorCode { get; set; }

    public short? FiscalYear { get; set; }

    public long? ReserveCode { get; set; }

    public short? MenuCode { get; set; }

    public short? SaleTypeBasket { get; set; }

    public bool IsCashDeskAutoPrint { get; set; }

    public bool IsStoreAutoPrint { get; set; }
}
