namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering.Params;

/// <summary>
/// Holds pay and round amounts with order items. OrderItems starts as an empty list, not null.
/// </summary>
public class FactorAndDetailItemsParamDto
{
    public decimal PayAmount { get; set; }
    public decimal RoundAmount { get; set; }
    public List<OrderingItemParamDto> OrderItems { get; set; } = [];
}
