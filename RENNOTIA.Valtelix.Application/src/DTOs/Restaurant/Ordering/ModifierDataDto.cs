namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds a modifier's code, optional name and decimal price.
/// </summary>
public class ModifierDataDto
{
    public short Code { get; set; }
    public string? Name { get; set; }
    public decimal Price { get; set; }
}
