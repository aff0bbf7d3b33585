namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds a chair count and a guest count, both ints.
/// </summary>
public class TableStatusDto
{
    public int ChairCount { get; set; }
    public int GuestCount { get; set; }
}
