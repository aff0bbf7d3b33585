namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Line item sent when creating an order; Modifiers may hold null entries, unlike
/// OrderingItemParamDto.
/// </summary>
public class CreateOrderingItemDataDto
{
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public decimal Qty { get; set; }
    public decimal SumPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public string? Summary { get; set; }
    public long? Code { get; set; }
    /// <summary>
    /// The store the item is taken from; null leaves the choice to the order's handling.
    /// </summary>
    public long? StoreCode { get; set; }
    /// <summary>
    /// Null entries are allowed here, so consumers must filter them before use.
    /// </summary>
    public IEnumerable<short?>? Modifiers { get; set; }
    public bool IsPrimary { get; set; }
}
