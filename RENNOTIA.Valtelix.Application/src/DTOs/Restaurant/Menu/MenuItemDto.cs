/*
 * A minimal code and name pair. Name starts as null despite its non-nullable type.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

public class MenuItemDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
}
