namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// Wraps a single product code, typed long like the product codes in the other menu DTOs.
/// </summary>
public class ProductAutoOpenModifierDto
{
    public long ProductCode { get; set; }
}
