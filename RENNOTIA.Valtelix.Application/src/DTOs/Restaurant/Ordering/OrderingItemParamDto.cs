namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Line item input for placing an order; it adds MenuCode to the create shape.
/// </summary>
public class OrderingItemParamDto
{
    public long ProductCode { get; set; }
    public short? MenuCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public decimal Qty { get; set; }
    public decimal SumPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public string? Summary { get; set; }
    public long? Code { get; set; }
    /// <summary>
    /// The store the item is taken from; null or not positive lets the handler pick the store.
    /// </summary>
    public long? StoreCode { get; set; }
    /// <summary>
    /// Modifier codes here are non-nullable, unlike CreateOrderingItemDataDto.
    /// </summary>
    public IEnumerable<short>? Modifiers { get; set; }
}
