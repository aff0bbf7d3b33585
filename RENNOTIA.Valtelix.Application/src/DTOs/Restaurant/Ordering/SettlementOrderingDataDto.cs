namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds settlement items and an optional tip amount. Items may be null.
/// </summary>
public class SettlementOrderingDataDto
{
    public IEnumerable<ShopInvoiceSettlementItemDataDto>? Items { get; set; }
    public decimal? TipAmount { get; set; }
}
