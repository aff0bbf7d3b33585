namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// A modifier code with a collection of value codes. Values starts as null despite its non-nullable
/// type.
/// </summary>
public class CreateOrderingItemModifierDataDto
{
    public short Code { get; set; }
    public IEnumerable<short> Values { get; set; } = null!;
}
