namespace RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;

/// <summary>
/// What the discount conditions are checked against: the purchase's fields by name (Data) and
/// the purchase amount that minimum-purchase thresholds compare with.
/// </summary>
public class DiscountContext
{
    public DiscountContext(Dictionary<string, object> data)
    {
        Data = data ?? new Dictionary<string, object>();
    }

    public IReadOnlyDictionary<string, object> Data { get; }
    public decimal CustomerPurchaseAmount { get; init; }
}
